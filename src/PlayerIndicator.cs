/*
 * Shows one indicator child object, chosen by SetPlayerIndicator, and parents itself to the object
 * tagged "Player" on Awake. It destroys its own game object once nowTime, counted from Start,
 * passes indicatorTime.
 */
using UnityEngine;

[System.Serializable]
public class PlayerIndicator : MonoBehaviour {

	public ePlayerIndicator playerIndicator;

	public GameObject piRush;
	public GameObject piMagnet;
	public GameObject piPanel;
	public GameObject piRushLion;
	public GameObject piChange;

	public float indicatorTime = 1.3f;
	public float nowTime;

	/// <summary>
	/// Types 0–4 each activate one child and set its lifetime, and type 3 reuses piRush but lasts 5
	/// seconds. Any other value activates nothing and keeps the current indicatorTime.
	/// </summary>
	public virtual void SetPlayerIndicator(int type) {
		playerIndicator = (ePlayerIndicator) type;
		switch (type) {
			case 0:
				piRush.SetActive(true);
				indicatorTime = 1.3f;
			break;
	
			case 1:
				piMagnet.SetActive(true);
				indicatorTime = 1.3f;
			break;
	
			case 2:
				piPanel.SetActive(true);
				indicatorTime = 1.3f;
			break;
	
			case 3:
				piRush.SetActive(true);
				indicatorTime = 5;
			break;

			case 4:
				piChange.SetActive(true);
				indicatorTime = 1.3f;
			break;

		}
	}
	
	public virtual void Awake () {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player == null)
			Debug.LogError("PlayerIndicator::Awake - player is null");
		
		this.transform.parent = player.transform;
	}

	public virtual void Start () {
		nowTime = 0;
	}

	public virtual void Update () {
		if (nowTime > indicatorTime)
			Destroy(this.gameObject);

		nowTime += Time.deltaTime;
	}

	public virtual void Main () {}
}

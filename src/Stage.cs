/*
 * Scrolls this floor segment toward +z at the play speed. Once it reaches destPos, it moves
 * stageLength behind the rearmost other "StageFloor", so the segments loop.
 */
using UnityEngine;

[System.Serializable]
public class Stage : MonoBehaviour {

	public float destPos = 90;
	public float stageLength = 51.2f;

	public GameObject[] stageFloors;

	public virtual void Awake () {
	}

	public virtual void Start () {
	}

	public virtual void Update () {
		StageMove();
	}

	public virtual void StageMove () {
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * Time.deltaTime);
		if (this.transform.position.z >= destPos) {
			stageFloors = GameObject.FindGameObjectsWithTag("StageFloor");
			// minZ starts at 0, so with the default length the segment lands at −51.2 if every
			// other floor is at z ≥ 0. Floors at −10 and −61.2 give −112.4.
			float minZ = 0;
			foreach (GameObject obj in stageFloors) {
				if ((obj != null) && ( obj.GetInstanceID() != this.gameObject.GetInstanceID()))
					if (obj.transform.position.z < minZ)
						minZ = obj.transform.position.z ;
			}

			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, minZ - stageLength);
		}
	}

	public virtual void Main () {}
}

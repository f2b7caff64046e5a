/*
 * Steps through a series of sprites before loading HomeScene. Update counts time since the last
 * step and, after 2 seconds, shows an animated prompt and enables the collider, so clicks only
 * register after the wait. Each click advances the sprite and restarts the wait, and Escape loads
 * HomeScene at any time.
 */
using UnityEngine;

[System.Serializable]
public class FlashChange : MonoBehaviour
{
  public UISprite sprite;
  public UILabel  label;
  [HideInInspector]
  public float time;
  [HideInInspector]
  public int spriteNum = 1;
  [HideInInspector]
  public BoxCollider boxCollider;

	public virtual void Start ()
  {
		SetMsg(string.Empty);
		boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		boxCollider.enabled = false;
  }

	public virtual void Update ()
  {
		time += Time.deltaTime;
		if ((time > 2) && (!boxCollider.enabled))
    {
			SetMsgWithAnimation("点击继续......");		
			boxCollider.enabled = true;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("HomeScene");
  }

	public virtual void OnClick ()
  {
		// spriteNum starts at 1, so five clicks show flash2 to flash6 and the sixth click leaves
		// the scene.
		if (spriteNum > 5)
			Application.LoadLevel("HomeScene");
		else
    {			
			spriteNum++;			
			boxCollider.enabled = false;			
			sprite.spriteName = "flash" + spriteNum;			
			SetMsg(string.Empty);			
			time = 0;
		}
  }

	public virtual void SetMsg (string msg)
  {
		// Reactivates the object if it is hidden, then stops the label animation so plain messages
		// and clears show without it.
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);
		label.text = msg;
    ((Animation)label.GetComponent(typeof(Animation))).Stop();
  }

	public virtual void SetMsgWithAnimation (string msg)
  {
		SetMsg(msg);
    ((Animation)label.GetComponent(typeof(Animation))).Play();
  }
}

/*
 * A tutorial pickup that bounces in shrinking hops, sways sideways between two x limits, travels
 * along z each frame and spins its model. Awake finds the GameManager, its CheckPoint child and
 * the SoundManager, and randomises the sideways speed and direction. Update then moves the box
 * until the player touches it, which plays the pickup sound and destroys it. It is also destroyed
 * if it passes the checkpoint's z, which reports a fail count. SetJumpPos and SetMoveEnable can
 * override the start height, jump powers and sideways motion, and nothing moves while
 * TutorialManager.isPause is set.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialItemBoxInGame : MonoBehaviour
{
	public TutorialItemBoxInGame()
	{
		this.moveSpeed = 1f;
		this.rotationSpeed = 5f;
		this.leftMax = 4.5f;
		this.rightMax = -4.5f;
		this.inJump = true;
		this.startJumpPower = 1f;
		this.jumpInc = 1f;
	}
	
	public virtual void SetDropItemType(eDropItemType type)
	{
		this.dropItemType = type;
	}
	
	public virtual void Awake()
	{
		this.gameManager = GameObject.Find("GameManager");
		if (this.gameManager == null)
			Debug.LogError("TutorialItemBox::Awake - gameManager is null.");
		this.checkPoint = gameManager.transform.Find("CheckPoint");
		if (this.checkPoint == null)
			Debug.LogError("TutorialItemBox::Awake - checkPoint is null!");
		this.moveX = UnityEngine.Random.Range(2f, 5f);
		// Works out to 1 + moveX, so spin runs from 3 to 6 degrees per frame; for example, moveX
		// 3.5 gives 4.5.
		this.rotationSpeed = 3f + this.moveX - 2f;
		// The integer range gives 0 to 19, and only 11 to 19 pass, so about 9 in 20 boxes start
		// with x increasing.
		if (UnityEngine.Random.Range(0, 20) > 10)
		{
			this.moveIsLeft = true;
		}
		else
		{
			this.moveIsLeft = false;
		}
		this.inJump = true;
		this.isMove = true;
		this.soundManager = GameObject.Find("SoundManager");
		if (this.soundManager == null)
			Debug.LogError("ItemCoin::Awake() soundManager is NULL!");
	}
	
	public virtual void Update()
	{
		if (TutorialManager.isPause == true)
		{
			return;
		}
		if (this.inJump == true)
		{
			float y = this.transform.position.y + (this.jumpPower * Time.deltaTime);
			Vector3 pos = this.transform.position;
			pos.y = y;
			this.transform.position = pos;
			// Power drops by jumpInc once per frame, not per second, so the arc's shape depends on
			// frame rate.
			this.jumpPower -= this.jumpInc;
			if (this.transform.position.y <= 0)
			{
				// Each landing divides the bounce by 1.5; a start power of 9 goes 6, 4, 2.67, then
				// 1.78, which ends bouncing and pins y to 0.
				this.startJumpPower /= 1.5f;
				if (this.startJumpPower <= 2f)
				{
					this.inJump = false;
					float y2 = 0;
					Vector3 pos2 = this.transform.position;
					pos2.y = y2;
					this.transform.position = pos2;
				}
				this.jumpPower = this.startJumpPower;
			}
		}
		else
		{
			// After bouncing, y is nudged by 0.02 per frame until it sits between -0.01 and 0.03.
			if (this.transform.position.y > 0.03f)
			{
				float y3 = this.transform.position.y - 0.02f;
				Vector3 pos3 = this.transform.position;
				pos3.y = y3;
				this.transform.position = pos3;
			}
			else if (this.transform.position.y < (0 - 0.01f))
			{
				float y4 = this.transform.position.y + 0.02f;
				Vector3 pos4 = this.transform.position;
				pos4.y = y4;
				this.transform.position = pos4;
			}
		}
		if (this.isMove)
		{
			// The direction flips once x leaves the range -4.5 to 4.5, and a true moveIsLeft means
			// x increases.
			if (this.transform.position.x > this.leftMax)
			{
				this.moveIsLeft = false;
			}
			if (this.transform.position.x < this.rightMax)
			{
				this.moveIsLeft = true;
			}
			if (this.moveIsLeft == true)
			{
				float x = this.transform.position.x + (this.moveX * Time.deltaTime);
				Vector3 pos5 = this.transform.position;
				pos5.x = x;
				this.transform.position = pos5;
			}
			else
			{
				float x = this.transform.position.x - (this.moveX * Time.deltaTime);
				Vector3 pos6 = this.transform.position;
				pos6.x = x;
				this.transform.position = pos6;
			}
		}
		// The shared step is stored encrypted and is decrypted every frame; it is added per frame
		// without deltaTime.
		float z = this.transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		Vector3 pos7 = this.transform.position;
		pos7.z = z;
		this.transform.position = pos7;
		if (this.transform.position.z > this.checkPoint.transform.position.z)
		{
			this.gameManager.SendMessage("AddFailCount", 1);
		    UnityEngine.Object.Destroy(this.gameObject);			
		}
		this.model.transform.Rotate(new Vector3(0, this.rotationSpeed, 0));
	}
	
	public virtual void SetJumpPos(Vector3 param)
	{
		// The vector packs three values: x is the height, y the starting jump power and z the
		// current jump power.
		float y = param.x;
		Vector3 pos = this.transform.position;
		pos.y = y;
		this.transform.position = pos;
		this.startJumpPower = param.y;
		this.jumpPower = param.z;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			if (this.soundManager != null)
			{
				soundManager.SendMessage("PlaySoundEffect", this.getSound);
			}
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	
	public virtual void SetMoveEnable(bool flag)
	{
		this.isMove = flag;
	}
	
	public virtual void Main()
	{
	}
	
	public float moveSpeed;
	public float rotationSpeed;
	public Transform model;
	public Transform checkPoint;
	public bool isMove;
	public float moveX;
	public bool moveIsLeft;
	public float leftMax;
	public float rightMax;
	public eDropItemType dropItemType;
	public GameObject gameManager;
	public bool inJump;
	public float startJumpPower;
	public float jumpPower;
	public float jumpInc;
	public AudioClip getSound;
	public GameObject soundManager;
}

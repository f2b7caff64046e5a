/*
 * Drives a dropped pickup that bounces, drifts sideways between two x limits and moves along z
 * each frame. It is removed once it passes the CheckPoint under EnemyManager or touches the
 * Player. Awake picks a random drift speed, spin and direction. Update then runs the bounce, the
 * side drift, the z advance, the removal check and the model spin, in that order.
 */
using UnityEngine;

[System.Serializable]
public class ItemBox : MonoBehaviour
{
	public float moveSpeed = 1;	
	public float rotationSpeed = 5;
	public int acquisitionMoney = 1 ;
	public Transform model;
	public Transform checkPoint;
	
	public float moveX=0;
	public bool moveIsLeft;
	public float leftMax=4.5f;
	public float rightMax = -4.5f;
	
	public eDropItemType dropItemType;
	
	public bool inJump = true;
	public float startJumpPower = 1;
	public float jumpPower=0;
	public float jumpInc =1;	
	
	public AudioClip getSound;
	public GameObject soundManager;
	
	public bool isMove;
	
	public virtual void SetDropItemType(eDropItemType type)
	{
		dropItemType = type;
	}
	
	public virtual void Awake()
	{
		GameObject enemyManager = GameObject.Find("EnemyManager");
		checkPoint = enemyManager.transform.Find("CheckPoint");
		if(model == null || checkPoint == null)
			Debug.LogError("ItemCoin::Awake() model or checkPoint is NULL!");
		
		// moveX falls in 2..5 units per second, so rotationSpeed = moveX + 1 falls in 3..6 degrees
		// per frame, and faster drifters spin faster.
		moveX = Random.Range(2f,5f);
		rotationSpeed = 3 + moveX - 2;
		
		// Integer Random.Range excludes 20, so the values 11..19 (9 of 20) start toward +x.
		if(Random.Range( 0 ,20) > 10 )
			moveIsLeft = true;
		else
			moveIsLeft = false;
		
		inJump = true;
		isMove = true;
		
		soundManager = GameObject.Find("SoundManager");
		if(soundManager == null)
			Debug.LogError("ItemCoin::Awake() soundManager is NULL!");
	}
	
	public virtual void Start()
	{

	}
	
	
	public virtual void Update()
	{	
		if(inJump == true)
		{
			transform.position = 
			new Vector3(transform.position.x, transform.position.y + (jumpPower * Time.deltaTime),transform.position.z);
			
			jumpPower -= jumpInc;
			
			// Each landing divides the bounce by 1.5. With the default startJumpPower of 1, the
			// first landing gives 0.67 and bouncing ends at once. A start of 10 takes four
			// landings: 6.67, 4.44, 2.96, then 1.98.
			if(transform.position.y <= 0)
			{
				startJumpPower /= 1.5f;
				
				if(startJumpPower <= 2)
				{
					inJump = false;
					
					transform.position = 
					new Vector3(transform.position.x, 0,transform.position.z);
				}
				
				jumpPower = startJumpPower;
			}
		}
		else
		{
			// After bouncing, y is nudged 0.02 per frame back into the band -0.01..0.03.
			if(transform.position.y > 0.03f)
			{
				transform.position = 				
				new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
			}
			else
			{
				if(transform.position.y < -0.01f)
				{
					transform.position = 				
					new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
				}
			}
		}
		
		if(isMove == true)
		{
			// leftMax is the larger bound, so moveIsLeft true means x increases, and crossing
			// either bound flips the direction.
			if(transform.position.x > leftMax)
				moveIsLeft = false;
			
			if(transform.position.x < rightMax)
				moveIsLeft = true;
			
			if(moveIsLeft == true)
			{
				transform.position = 
				new Vector3(transform.position.x + ( moveX * Time.deltaTime) ,transform.position.y,transform.position.z);
			}
			else
			{
				transform.position = 
				new Vector3(transform.position.x - ( moveX * Time.deltaTime) ,transform.position.y,transform.position.z);
			}
				
		}
		
		
		transform.position = 
			new Vector3(transform.position.x, transform.position.y, transform.position.z + 
				JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta));
		
		
		if(transform.position.z > checkPoint.transform.position.z)
			Destroy(gameObject);
		
		model.transform.Rotate(new Vector3(0,rotationSpeed, 0));
		
		
		
	}
	
	
	
	/// <summary>
	/// param packs three values: x is the new height, y the start power that is divided at the next
	/// landing, and z the current upward power.
	/// </summary>
	public virtual void SetJumpPos(Vector3 param)
	{
		transform.position = 
			new Vector3(transform.position.x, param.x,transform.position.z);
		startJumpPower = param.y;
		jumpPower = param.z;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			if(soundManager != null)
				soundManager.SendMessage("PlaySoundEffect", getSound);
			Destroy(gameObject);
			
		}
			
	}		

	public virtual void SetMoveEnable( bool flag )
	{
		isMove = flag;
	}
}

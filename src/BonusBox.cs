/*
 * Drives a collectible box. After it spawns it bounces, it can slide from side to side, it moves
 * along z each frame by the scene's play distance step, and it spins its model. It is destroyed
 * when it passes the EnemyManager's CheckPoint in z, when the scene enters event mode, or when the
 * player touches it, which plays getSound through SoundManager. SetJumpPos and SetMoveEnable set
 * up the bounce and the sideways motion after Awake.
 */
using UnityEngine;

[System.Serializable]
public class BonusBox : MonoBehaviour
{
			
	public eBonusBoxType bonusBoxType;

	public float moveSpeed = 1f;
	public float rotationSpeed = 5.0f;
	public Transform model;
	public Transform checkPoint;
	public float moveX = 0f;
	public bool moveIsLeft = false;

	public float leftMax = 4.5f;
	public float rightMax = -4.5f;

	public bool inJump = false;
	public float startJumpPower = 1f;
	public float jumpPower = 0f;
	public float jumpInc = 1f;
	public bool isMove = false;
	public AudioClip getSound;
	public GameObject soundManager;
	
	/// <summary>
	/// The integer is cast straight to eBonusBoxType, so the caller passes the enum's underlying
	/// value.
	/// </summary>
	public new void SetBonusType( int letter )
	{
		bonusBoxType = (eBonusBoxType)letter;
	}
	
	public new void Awake()
	{
		GameObject em = 
			GameObject.Find("EnemyManager");
		checkPoint = em.transform.Find("CheckPoint");
	
		if( model == null ||
			checkPoint == null )
		{
			Debug.LogError("ItemCoin::Awake() model or checkPoint is NULL!");
		}
		
		// Sideways speed is 2 to 5 units per second. Range(0,20) on ints yields 0 to 19, so 9 of
		// the 20 values (11 to 19) start the box moving toward larger x.
		moveX = Random.Range(2.0f, 5.0f);
		if( Random.Range (0,20) > 10 ) moveIsLeft = true;
		else moveIsLeft = false;
		
		// Every box starts in the bounce phase, and with jumpPower at 0 it falls unless SetJumpPos
		// sets the powers.
		inJump = true;
			
		soundManager = 
			GameObject.Find("SoundManager");
		
		if( soundManager == null )
		{
			Debug.LogError("ItemCoin::Awake() soundManager is NULL!");
		}
	}
	
	public new void Start()
	{
		
	}
	
	public new void Update()
	{
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT) == GameSceneInfo.GST_EVENT)
		{
			Destroy( this.gameObject );
			return;
		}
		
		if( inJump == true )
		{
			float posY = transform.position.y + jumpPower * Time.deltaTime;
			Vector3 temp = transform.position;
			temp.y = posY;
			transform.position = temp;
			
			jumpPower -= jumpInc;
			
			// While y is above 0, Update returns here, so sideways motion, z movement, the
			// checkpoint test and the spin only run on frames at or below 0.
			if( this.transform.position.y > 0 ) return;

				// Each landing shrinks the next bounce. Starting at 9, the power goes to 6, 4,
				// 2.67 and then 1.78, which is at most 2, so the bounce ends and y is set to 0.
				startJumpPower /= 1.5f;
				if( startJumpPower <= 2f )
				{
					inJump = false;
					float posY2 = 0;
					Vector3 temp2 = transform.position;
					temp2.y = posY2;
					transform.position = temp2;
				}
				jumpPower = startJumpPower;
			
		}
		else
		{
			// After bouncing, y is moved 0.02 per frame back into the band from -0.01 to 0.03.
			if( this.transform.position.y > 0.03f )
			{
				float posY = transform.position.y - 0.02f;
				Vector3 temp = transform.position;
				temp.y = posY;
				transform.position = temp;
			}
			else if( this.transform.position.y < -0.01f )
			{
				float posY = transform.position.y + 0.02f;
				Vector3 temp = transform.position;
				temp.y = posY;
				transform.position = temp;
			}
		}
		
		if( isMove )
		{
			// When moveIsLeft is true, x increases. Passing leftMax turns the box toward smaller
			// x, and passing rightMax turns it back.
			if( transform.position.x > leftMax )moveIsLeft = false;
			if( transform.position.x < rightMax )moveIsLeft = true;
			
			if( moveIsLeft == true )
			{
				float posX = transform.position.x + moveX * Time.deltaTime;
				Vector3 temp = transform.position;
				temp.x = posX;
				transform.position = temp;
			}
			else
			{
				float posX = transform.position.x - moveX * Time.deltaTime;
				Vector3 temp = transform.position;
				temp.x = posX;
				transform.position = temp;
			}
		}
		
		float posZ = transform.position.z + JTool.DecryptFloat( GameSceneInfo.PlayDistanceDelta );
		Vector3 temp3 = transform.position;
		temp3.z = posZ;
		transform.position = temp3;	
							
		if( this.transform.position.z > checkPoint.transform.position.z ) Destroy( this.gameObject );
		
		model.transform.Rotate(new Vector3(0, 0, rotationSpeed));
	}
	
	public new void SetJumpPos( Vector3 param )
	{
		// The three parts of param are the starting height (x), the power reused after each
		// landing (y) and the current jumpPower (z).
		float posY = param.x;
		Vector3 temp = transform.position;
		temp.y = posY;
		transform.position = temp;
		startJumpPower = param.y;
		jumpPower = param.z;
	}
	
	public new void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{		
			if( soundManager != null ) soundManager.SendMessage("PlaySoundEffect", getSound);
						
			Destroy (this.gameObject);
		}
	}
	
	public new void SetMoveEnable( bool flag )
	{
		isMove = flag;
	}
	
	public new void Main()
	{
	}
}

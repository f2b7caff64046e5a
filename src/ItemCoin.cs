/*
 * Moves a coin or jewel through three states that Update dispatches on. Normal bounces, drifts and
 * moves along z like a loose pickup. ToPlayer lifts the item and pays out. ToFriend lifts it, then
 * homes it onto a given object before paying out. Entering a CoinGather trigger or a call to
 * GetToFriend leaves Normal; isGet lets only the first of these take effect, and disabling the
 * collider stops further triggers. Payment goes through CaculateMoney to RecordManager, and sounds
 * and effects are requested by SendMessage.
 */
using UnityEngine;

[System.Serializable]
public class ItemCoin : MonoBehaviour
{
	//types
	public eItemCoinState coinState;
	public eDropItemType itemType;
	
	//move
	public bool isMove = true;
	public float moveSpeed =1;	
	public float rotationSpeed =5;
	public int acquisitionMoney = 1;
	
	//jump
	public bool inJump;
	public float startJumpPower = 10;
	public float jumpPower;
	public float jumpInc =1;
	public float xMove;
	public float zMove;
	
	//move
	public bool moveIsLeft;
	public float leftMax=4.5f;
	public float rightMax = -4.5f;	
	
	//model
	public Transform model;
	public Transform checkPoint;
	
	//get
	public bool isGet = false;
	public GameObject reachObject = null;
	public float upSpeedPlayer= 10;
	public float upLengthPlayer = 3.5f;
	
	public bool isTracking;
	public float lengthToPlayer = 0.4f; 
	
	public float nowLength;
	public float getSpeed = 15;
	public float speedMax = 30;
	public float upSpeed = 15;
	
	public float upLength = 4;
	
	public Vector3 dis;
	
	public Vector3 reachPos;
	
	//effect
	public Transform getCoinEffect;
	
	
	//manager
	public GameObject recordManager;
	public GameObject soundManager;
	public AudioClip getCoinSound;
	public GameObject gameManager;
	
	public virtual void Awake()
	{
		GameObject enemyManager = GameObject.Find("EnemyManager");
		checkPoint = enemyManager.transform.Find("CheckPoint");
		if(model == null || checkPoint == null)
			Debug.LogError("ItemCoin::Awake() model || checkPoint is NULL!");
		
		recordManager = GameObject.Find("RecordManager");
		if(recordManager == null)
			Debug.LogError("ItemCoin::Awake() recordManager is NULL!");
		
		soundManager = GameObject.Find("SoundManager");
		if(soundManager == null)
			Debug.LogError("ItemCoin::Awake() soundManager is NULL!");
		
		gameManager = GameObject.Find("GameManager");
		if(gameManager == null)
			Debug.LogError("ItemCoin::Awake() gameManager is NULL!");
		
		float moveRand = Random.Range(0f,10f);
		if( moveRand > 5 )
			moveIsLeft = true;
		else
			moveIsLeft = false;
		
		
		// itemType is read here in Awake, so it must already be set on the prefab. Coins spin at
		// 5..15 degrees per frame, jewels at 2..4, and other types keep the serialized
		// rotationSpeed.
		if(itemType == eDropItemType.CoinBronze || itemType == eDropItemType.CoinSilver || itemType == eDropItemType.CoinGold)
			rotationSpeed = 5 + moveRand;
		else if(itemType == eDropItemType.JewelDiamond || itemType == eDropItemType.JewelSapphire ||
			itemType == eDropItemType.JewelEmerald || itemType == eDropItemType.JewelRuby)
			rotationSpeed = Random.Range(2f,4f);

		
		// With the default of 10, the first bounce power ranges 10..20, and it shares moveRand
		// with the spin and the direction.
		startJumpPower += moveRand;
		jumpPower = startJumpPower;
		inJump = true; 
		
		xMove = Random.Range((float)0.0,(float)2.5);
		// zMove starts below zero: minus twice the JTool.DecryptFloat value of
		// GameSceneInfo.PlaySpeed, minus up to 4 more, which gives an extra negative z push.
		zMove = 
		JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * -2.0f - Random.Range((float)0.0, (float)4.0);
		
		coinState=eItemCoinState.Normal;
	}
	
	public virtual void Start()
	{

	}
	
	public virtual void Update()
	{	
		switch(coinState)
		{
		case eItemCoinState.Normal:
			UpdateNormal();
			break;
		case eItemCoinState.ToPlayer:
			UpdateToPlayer();
			break;
		case eItemCoinState.ToFriend:
			UpdateToFriend();
			break;
		}
	}
	
	
	public virtual void UpdateNormal()
	{

		if(inJump == true)
		{
			transform.position = 
			new Vector3(transform.position.x, transform.position.y + (jumpPower * Time.deltaTime),transform.position.z);
			
			jumpPower -= jumpInc;
			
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
			if(transform.position.x > leftMax)
				moveIsLeft = false;
			
			if(transform.position.x < rightMax)
				moveIsLeft = true;
			
			if(moveIsLeft == true)
			{
				transform.position = 
				new Vector3(transform.position.x + ( xMove * Time.deltaTime) ,transform.position.y,transform.position.z);
			}
			else
			{
				transform.position = 
				new Vector3(transform.position.x - ( xMove * Time.deltaTime) ,transform.position.y,transform.position.z);
			}
			
			
			// While zMove is negative, the coin gets that extra z velocity, which shrinks by 0.8
			// per frame. For example, zMove = -4 fades out after 5 frames, and after that only the
			// PlayDistanceDelta step applies.
			if(zMove < 0)
			{
				transform.position = 
				new Vector3(transform.position.x , transform.position.y,transform.position.z + 
					(JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta) + zMove * Time.deltaTime));
				zMove += 0.8f;
			}
			else
			{
				transform.position = 
				new Vector3(transform.position.x , transform.position.y,transform.position.z + 
					JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta));			
			}
		}
		else
		{
			transform.position = 
				new Vector3(transform.position.x , transform.position.y,transform.position.z + 
					JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta));	
		}
		
		
		
		model.transform.Rotate(new Vector3(0,rotationSpeed, 0));
		
		if(transform.position.z > checkPoint.transform.position.z)
			Destroy(gameObject);
	}
	
	public virtual void AllowMove(bool allow)
	{
		isMove = allow;
	}
	
	public virtual void SetJumpPos(Vector3 param)
	{
		transform.position = 
			new Vector3(transform.position.x, param.x,transform.position.z);
		startJumpPower = param.y;
		jumpPower = param.z;
	}
	
	/// <summary>
	/// bound.y is ignored. This replaces the random drift and z push set in Awake, so it only
	/// matters when called after Awake.
	/// </summary>
	public virtual void SetBound(Vector3 bound)
	{
		xMove = bound.x;
		zMove = bound.z;
	}
	
	public virtual void UpdateToPlayer()
	{
		transform.position = 
				new Vector3(transform.position.x, transform.position.y + ( upSpeedPlayer * Time.deltaTime) ,transform.position.z);
		
		// Speed climbs by 1 per frame up to speedMax, so from 10 it reaches 30 after 20 frames.
		if(upSpeedPlayer < speedMax)
		upSpeedPlayer++;
			
		// The pickup sound already played in OnTriggerEnter, so this branch only pays, counts
		// tutorial success, spawns the effect and notifies the player.
		if(transform.position.y > upLengthPlayer)
		{
			CaculateMoney();
			
			if(MyInfo.gUserInfo.mTutorial)
				gameManager.SendMessage("AddSuccessCount", 1);
			
			
			Instantiate(getCoinEffect, transform.position ,Quaternion.identity);
			
			if(reachObject != null)
				reachObject.SendMessage("GetCoinEffect");
			 
			Destroy(gameObject);
		}
		
		model.transform.Rotate(new Vector3(0,rotationSpeed, 0));
	}
	
	
	
	public virtual void UpdateToFriend()
	{
		// In the first phase the coin rises until it is above upLength, accelerating only 0.05 per
		// frame, then switches to tracking.
		if(isTracking == false)
		{
			transform.position = 
				new Vector3(transform.position.x, transform.position.y + ( upSpeed * Time.deltaTime) ,transform.position.z);
			
			if(upSpeed < speedMax)
			upSpeed += 0.05f ;
			
			if(transform.position.y > upLength)
			{
				isTracking = true;
			}	
		}
		else
		{	
			// The target is the friend's x and z at a fixed height of 1.3.
			reachPos = reachObject.transform.position;
			reachPos.y = 1.3f;
			dis = reachPos - transform.position;
			// Coming within lengthToPlayer counts as arrival. The effect spawns 1.8 above the
			// target height, at y = 3.1.
			if(dis.magnitude < lengthToPlayer)
			{
				CaculateMoney();
				
				reachPos.y = reachPos.y + 1.8f;
				Instantiate(getCoinEffect, reachPos ,Quaternion.identity);
				
				soundManager.SendMessage("PlaySoundEffect", getCoinSound);
				
				// Destroy takes effect at the end of the frame, so the movement below still runs
				// this frame.
				Destroy(gameObject);
			}	
			
			dis.Normalize();
		
			// getSpeed grows by 1 per frame up to speedMax while homing.
			transform.Translate(dis * getSpeed * Time.deltaTime);
				
			if(getSpeed < speedMax)
				getSpeed++;
			
			// Dropping below -0.2 also counts as arrival, so a coin that dives into the ground is
			// still paid.
			if(transform.position.y < -0.2f)
			{	
				CaculateMoney();
				
				reachPos.y = reachPos.y + 1.8f;
				Instantiate(getCoinEffect, reachPos ,Quaternion.identity);
				
				soundManager.SendMessage("PlaySoundEffect", getCoinSound);
				
				Destroy(gameObject);
				
				Debug.Log("ItemCoin::UpdateGet - collision check is over");
			}
		}
		
		model.transform.Rotate(new Vector3(0,rotationSpeed, 0));
	}
	
	
	
	
	public virtual void CaculateMoney()
	{
		// Any type that is not one of the three coins is paid as a jewel.
		if(itemType == eDropItemType.CoinGold || itemType == eDropItemType.CoinSilver || itemType == eDropItemType.CoinBronze)
			recordManager.SendMessage("AddMoneyCoin", acquisitionMoney);
		else
			recordManager.SendMessage("AddMoneyJewel", acquisitionMoney);
	}
	
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "CoinGather")
		{
			// isGet is shared with GetToFriend, so the coin goes to whichever claims it first.
			if(isGet == false)
			{
				coinState = eItemCoinState.ToPlayer;
				
				isGet = true;
				// Disabling the collider stops further trigger events while the coin flies away.
				collider.enabled = false;
					
				reachObject = GameObject.FindGameObjectWithTag("Player");
				if(reachObject == null)
					Debug.LogError("ItemCoin::OnTriggerEnter - player is null");
				
				//effect sound
				soundManager.SendMessage("PlaySoundEffect", getCoinSound);
				
				
	
			}
		}
	}
	
	/// <summary>
	/// This makes the same one-time claim as OnTriggerEnter but homes on friendObj. No sound plays
	/// here; it plays on arrival.
	/// </summary>
	public virtual void GetToFriend(GameObject friendObj)
	{
		if(isGet == false)
		{
			coinState = eItemCoinState.ToFriend;
			isGet = true;
			collider.enabled=false;
			
			reachObject = friendObj;
			
			if(reachObject==null)
				Debug.LogError("ItemCoin::OnTriggerEnter - friend is null");

		}
	}
}

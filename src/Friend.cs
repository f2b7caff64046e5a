/*
 * Drives a companion character whose behaviour FriendType picks each frame: a rush cycle that
 * jumps to the lane nearest the player, runs forward and jumps back; timed shots at enemies with a
 * normal or magic bullet; or random idle animations in the lobby. Awake reads the lane points and
 * run end from a scene object named "FriendsManager" and collects every animation whose name
 * contains "idle". The rush cycle is a four-state machine in rushType that shares pastTime,
 * jumpPower and moveInc across its steps, while the shot modes reuse pastTime as their fire timer.
 */
using System;
using UnityEngine;

[Serializable]
public class Friend : MonoBehaviour
{
	public eFriendActionType FriendType;
	public float actionTime = 3.0f;
	public float pastTime;
	public Transform spawnPoint;
	public Transform model;
	public Transform[] rushPoints;
	public Transform rushFindPos;
	public Transform shadow;
	public Vector3 rushReturnPos;
	public Vector3 rushEndPos;
	public float startJumpPower = 30.0f;
	public float jumpInc = 2.0f;
	public float jumpPower;
	public float moveLength;
	public float moveInc;
	public float rushSpeed = 30.0f;
	public eRushTypes rushType;
	public float rushDamage;
	public GameObject FriendBulletNormal;
	public GameObject FriendBulletMagic;
	public float shotDamage;
	public float defTime;
	public string[] idleName;
	
	public virtual void Awake()
	{
		if(spawnPoint == null || model == null || shadow == null)
			Debug.LogError("Friend::Awake() spawnPoint, model, shadow is null!");
		

		GameObject friendsMng = GameObject.Find("FriendsManager");
		int i;
		// Takes the children rushPoint01 to rushPoint05; rushPoints must already be sized for
		// five.
		for(i = 0; i < 5; i++)
			rushPoints[i] = friendsMng.transform.Find("rushPoint0" + (i+1));
		rushEndPos = friendsMng.transform.Find("rushEnd").position;
		
		
		int nAniNum = 0;
		// Two passes, one counting and one filling, so idleName is sized exactly to the idle
		// clips.
		foreach(AnimationState s in model.animation)
            if(s.name.Contains("idle"))
				nAniNum++;
	
		idleName = new string[nAniNum];

		nAniNum = 0;
		foreach(AnimationState s in model.animation)
		{
			if(s.name.Contains("idle"))
			{
				idleName[nAniNum] = s.name;
				nAniNum++;
			}
		}
	}
	
	public virtual void Start()
	{
		pastTime = 0;
		// The start position is the home point that the rush cycle jumps back to.
		rushReturnPos = transform.position;
	}
	
	public virtual void Update()
	{
		switch (FriendType)
		{
			case eFriendActionType.Rush:	UpdateFriendRush();			break;
			case eFriendActionType.Shot:	UpdateFriendShot();			break;
			case eFriendActionType.Def:		UpdateFriendDef();			break;
			case eFriendActionType.Sub:		UpdateFriendSub();			break;
			case eFriendActionType.Lobby:	UpdateFriendLobby();		break;
		}
	}
	
	public virtual void UpdateFriendLobby()
	{
		if(!model.animation.isPlaying)
		{
			int n = idleName.Length - 1;
			int m = UnityEngine.Random.Range(0, n);
			
			model.animation.CrossFadeQueued(idleName[m],0.2f, QueueMode.PlayNow);
		}
	}
	public virtual void UpdateFriendRush()
	{
		switch (rushType)
		{
			case eRushTypes.RushWait:				UpdateFriendRushWait();					break;
			case eRushTypes.RushMoveToAttack:		UpdateFriendRushMoveToAttack();			break;
			case eRushTypes.RushAttack:				UpdateFriendRushAttack();				break;
			case eRushTypes.RushReturn:				UpdateFriendRushReturn();				break;
		}
	}
	
	public virtual void UpdateFriendRushWait()
	{
		float y = 0.05f;
		Vector3 nPos = shadow.transform.position;
		nPos.y = y;
		shadow.transform.position = nPos;
		
		pastTime += Time.deltaTime;
		
		// After actionTime seconds of waiting, the friend aims at a lane and starts the jump.
		if(pastTime >= actionTime)
		{
			pastTime = 0;			
			rushType = eRushTypes.RushMoveToAttack;		
			
			rushFindPos = FindPlayerPosition();
			
			transform.LookAt(rushFindPos);
			
			jumpPower = startJumpPower;
			moveLength = (rushFindPos.transform.position - transform.position).magnitude;
			// Splits the distance into equal per-frame steps: with start 30 and step 2, 30 / 2 * 2
			// + 1 = 31, the number of values jumpPower takes going from 30 down to -30.
			moveInc = moveLength / ((startJumpPower / jumpInc) * 2 + 1);	
			
			
		}	
	}
	
	public virtual Transform FindPlayerPosition()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Transform resultPos = null;
		// Only lanes closer than 10 units on x can win; the result is null if none is.
		float distX = 10.0f;
		float temp;
		
		for(int i = 0; i < 5; i++)
		{
			temp = Mathf.Abs(player.transform.position.x - rushPoints[i].position.x);
			
			if(distX > temp)
			{
				distX = temp;
				resultPos = rushPoints[i];
			}
		}
		
		return resultPos;
	}
	
	public virtual void UpdateFriendRushMoveToAttack()
	{
		Vector3 nPos = transform.position;
		// jumpPower drops by jumpInc once per frame, while the rise is scaled by Time.deltaTime.
		nPos.y = transform.position.y + jumpPower * Time.deltaTime;
		transform.position = nPos;
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		float y = 0.05f;
		Vector3 nPos2 = shadow.transform.position;
		nPos2.y = y;
		shadow.transform.position = nPos2;
		
		// Landing at or below ground snaps y to zero and turns the friend to face 180 degrees, the
		// heading the attack run uses.
		if(0 >= transform.position.y)
		{
			int y2 = 0;
			Vector3 nPos3 = transform.position;
			nPos3.y = y2;
			transform.position = nPos3;
			
			transform.eulerAngles = new Vector3(0, 180, 0);
			
			rushType = eRushTypes.RushAttack;
			model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);
		}
	}
	
	public virtual void UpdateFriendRushAttack()
	{
		// Translate is in local space, so after the 180 turn the run heads toward negative z.
		transform.Translate(Vector3.forward * rushSpeed * Time.deltaTime);
		
		float y = 0.05f;
		Vector3 nPos = shadow.transform.position;
		nPos.y = y;
		shadow.transform.position = nPos;
		
		// The run ends once the friend passes rushEndPos on z; the same jump math then carries it
		// home.
		if(transform.position.z < rushEndPos.z)
		{
			rushType = eRushTypes.RushReturn;
			
			transform.LookAt(rushReturnPos);
			
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc = moveLength / ((startJumpPower / jumpInc) * 2 + 1);	
		}
	}
	
	public virtual void UpdateFriendRushReturn()
	{
		Vector3 nPos = transform.position;
		nPos.y = transform.position.y + jumpPower * Time.deltaTime;
		transform.position = nPos;
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		
		float y = 0.05f;
		Vector3 nPos2 = shadow.transform.position;
		nPos2.y = y;
		shadow.transform.position = nPos2;

		if(0 >= transform.position.y)
		{				
			int y2 = 0;
			Vector3 nPos3 = transform.position;
			nPos3.y = y2;
			transform.position = nPos3;
			
			transform.eulerAngles = new Vector3(0, 180, 0);
			
			// Returns to waiting, so the cycle repeats every actionTime plus travel time.
			rushType = eRushTypes.RushWait;	
			model.animation.CrossFadeQueued("run", 0.2f, QueueMode.PlayNow);
		}
	}
	
	public virtual void UpdateFriendShot()
	{
		if(!model.animation.IsPlaying("run_attack"))
			model.animation.CrossFadeQueued("run", 0.2f);
		
		pastTime += Time.deltaTime;
		
		// pastTime resets only after a shot, so with no target the friend fires as soon as one
		// appears.
		if(pastTime >= actionTime)
		{
			GameObject enemy = FindEnemy();

			if(enemy != null)
			{
				// Aims from spawnPoint at the enemy's position at this moment.
				Vector3 direction = enemy.transform.position - spawnPoint.transform.position;
				Quaternion rot = Quaternion.LookRotation(direction);
				
				Instantiate(FriendBulletNormal, spawnPoint.transform.position, rot);

				pastTime = 0;

				model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);	
			}
		}	
	}
	
	public virtual GameObject FindEnemy()
	{
		 GameObject[] obj = null;
		obj = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject o in obj)
		{
				// Returns the first tagged enemy at z -5 or less in the order
				// FindGameObjectsWithTag gives, not the nearest one.
				if(o.transform.position.z <= -5)
				{
					return o;
				}
		}
		
		return null;
	}
	
	public virtual void UpdateFriendDef()
	{
	}
	
	public virtual void UpdateFriendSub()
	{
		// Same flow as UpdateFriendShot, but fires FriendBulletMagic.
		if(!model.animation.IsPlaying("run_attack"))
			model.animation.CrossFadeQueued("run", 0.2f);
		
		pastTime += Time.deltaTime;
		
		if(pastTime >= actionTime)
		{
			GameObject enemy = FindEnemy();

			if(enemy != null)
			{
				Vector3 direction = enemy.transform.position - spawnPoint.transform.position;
				Quaternion rot = Quaternion.LookRotation(direction);
				
				Instantiate(FriendBulletMagic, spawnPoint.transform.position, rot);

				pastTime = 0;

				model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);	
			}
		}	
	}
	
	public virtual void Main()
	{
	}
}

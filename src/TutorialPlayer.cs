/*
 * Moves the tutorial player sideways, fires timed bullet bursts, and switches into and out of rush
 * and max-shot modes. On phones it steers with two on-screen button areas and a free swipe finger;
 * elsewhere it follows a horizontal mouse drag. Update does nothing while TutorialManager.isPause
 * is set, then runs either free movement (isMove) or a scripted glide to nextPoint (isMoveTo), and
 * then bullets if isBullet. Awake loads bullet settings from the GameSceneInfo tables through
 * InitBullet and finds the manager objects by name. Collisions and the max-shot timer report back
 * to the tutorial manager through SendMessage.
 */
using UnityEngine;

[System.Serializable]
public class TutorialPlayer : MonoBehaviour {
	public bool isMove;
	public bool isMoveTo;
	public bool isMoveToLeft;
	public bool isBullet;
	public GameObject model;
	
	/// <summary>
	/// "Left" means increasing x here: x is clamped to [right_max, left_max], which is [-4, 4] by
	/// default.
	/// </summary>
	public float left_max = 4.0f;
	public float right_max = -4.0f;
	
	public Vector3 v3_prev;
	public Vector3 v3_now;
	public Vector3 v3_delta;
	
	/// <summary>
	/// Touch areas in screen pixels, laid out for an 800x480 screen and scaled in place once by
	/// AdjustMoveButtonRect in Start.
	/// </summary>
	public Rect leftButtonRect = new Rect(0,20,390,190);
	public Rect rightButtonRect = new Rect(410,20,800,190);
	
	public Vector2 touchDeltaPosition = Vector2.zero;
	public float deltaSub;
	
	/// <summary>
	/// Finger ids of the swipe, left-button and right-button touches; -1 means no such finger.
	/// </summary>
	public int touchMoveIndex = -1;
	public int touchLeftIndex = -1;
	public int touchRightIndex = -1;
	/// <summary>
	/// The button finger that actually steers; when both buttons are held, the one pressed last
	/// wins.
	/// </summary>
	public int touchLastIndex = -1;
	
	public Touch nowTouch;

	/// <summary>
	/// Read at indices 0 to 4 only, so it needs at least five entries.
	/// </summary>
	public float[] touchCheckPoint;
	public bool isLeftMove;
	public bool isRightMove;
	/// <summary>
	/// Target x for both the glide after a button is released and the scripted SetMoveTo movement.
	/// </summary>
	public float nextPoint;
	public float moveLeftNow;
	public float moveLeftMax;
	public float moveRightNow;
	public float moveRightMax;
	
	// Rush(boss)
	public bool isRush = false;
	public Transform rushEffect;
	public Transform Boom;
	/// <summary>
	/// SphereCollider radii for normal and rush mode; the larger rush radius makes the player hit
	/// things from farther away.
	/// </summary>
	public float sphereNormal = 0.6f;
	public float sphereRush = 1.8f;
	public GameObject playerIndicator;
	
	// Normal Bullet
	public bool isShot;
	public float bulletRespawnTime = 0.5f;
	public float bulletRespawnInc = 0.08f;
	public int shotCount = 1;
	public float bulletNowTime;
	public float bulletNowSubTime;
	public int nowShot;
	public GameObject[] bulletObject;
	public GameObject[] bulletTypes;
	public Transform[] bulletPoints;
	/// <summary>
	/// Level-based timing kept apart from the live fields above, so MaxShot(false) can restore it.
	/// </summary>
	public float normalBulletRespawnTime = 0.5f;
	public float normalBulletRespawnInc = 0.08f;
	public int normalShotCount = 1;

	// Max Shot
	public bool isMaxShot = false;
	public float msBulletRespawnTime = 0.5f;
	public float msBulletRespawnInc = 0.08f;
	public int msShotCount = 1;
	public GameObject[] msBulletObject;
	public Transform[] msBulletPoints;
	public int msBulletDamage;
	public float nowMaxShotTime;
	public float maxShotTime;
	
	// 발톱 공격
	public Transform Fang_A;
	
	public GameObject tutorialManager;
	public GameObject soundManager;
	
	public AudioClip rushSound;

	public void Awake()
	{
		// Runs before Start, so bullet settings and both manager references exist before any
		// Update or trigger.
		InitBullet();
		
		tutorialManager = GameObject.Find("TutorialManager");
		if (tutorialManager == null)
			Debug.LogError("TutorialPlayer::Awake - tutorialManager is null.");
	
		soundManager = GameObject.Find("SoundManager");
		if (soundManager == null)
			Debug.LogError("TutorialPlayer::Awake - soundManager is null.");
	}
	
	public void Start () {
		// Must run only once, since it multiplies the rects in place.
		AdjustMoveButtonRect();
		
		isMove = false;
		isMoveTo = false;
		isBullet = false;
		isMaxShot = false;
		
		touchLeftIndex = -1;
		touchRightIndex = -1;
		touchLastIndex = -1;
		touchMoveIndex = -1;
		
		moveLeftMax = 1.5f;
		moveLeftNow = moveLeftMax;
		moveRightMax = 1.5f;
		moveRightNow = moveRightMax;
		
		isLeftMove = false;
		isRightMove = false;
		nextPoint = 3;
	}

	public void Update () {
		if(TutorialManager.isPause==true ) return ;
		// Free movement takes priority; a scripted glide runs only when isMove is off.
		if(isMove==true) UpdatePlayerMove();
		else if(isMoveTo==true) UpdatePlayerMoveTo();
		
		if(isBullet==true) UpdateBullet();
	}
	
	public void OnTriggerEnter( Collider other  )
	{
	
		if( other.tag == "Enemy" )
		{
			
			// Rush makes the player immune: in rush, touching an enemy, boss or obstacle adds no
			// failures.
			if( !isRush ) 
				tutorialManager.SendMessage("AddFailCount", 10);
		}
		else if( other.tag == "Boss" )
		{
			
			if( !isRush ) 
				tutorialManager.SendMessage("AddFailCount", 10);
		}		
		else if( other.tag == "Obstacle" )
		{
			
			if( !isRush ) 
				tutorialManager.SendMessage("AddFailCount", 10);
		}		
		else if( other.tag == "Coin" )
        {
		}		
		else if( other.tag == "Item" )
        {
			// Picking up an item switches on rush locally before the manager is told to start it.
			SetRushMode(1);
			tutorialManager.SendMessage("StartRush");
		}	
		else if( other.tag == "BonusBox" )
        {
		}	
	}
	
	public void PlayerDead()
	{
		isBullet = false;
		model.animation.CrossFade("lose00_0");
		// QueueMode.CompleteOthers makes lose00_1 play only once lose00_0 has finished.
		model.animation.CrossFadeQueued("lose00_1",0.1f,QueueMode.CompleteOthers);
	}
	
	public void SetAnimation(string name)
	{
		model.animation.CrossFade(name);
	}
	
	public void AdjustMoveButtonRect()
	{
		// Example: on a 1600x960 screen both scales are 2, so the left area's x range 0..390
		// becomes 0..780.
		float xScale = UnityScript.Lang.UnityBuiltins.parseFloat(Screen.width) / 800.0f;
		float yScale = UnityScript.Lang.UnityBuiltins.parseFloat(Screen.height) / 480.0f;
		
		leftButtonRect.xMin *= xScale;
		leftButtonRect.xMax *= xScale;
		leftButtonRect.yMin *= yScale;
		leftButtonRect.yMax *= yScale;
		rightButtonRect.xMin *= xScale;
		rightButtonRect.xMax *= xScale;
		rightButtonRect.yMin *= yScale;
		rightButtonRect.yMax *= yScale;
	}
	
	private void SetPositionX(float x)
	{
		// Only x changes; y and z of the position are kept.
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
	}
	
	public void UpdatePlayerMove()
	{
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			// Touch input moves the player in steps that can overshoot, so the clamp below pulls x
			// back into range.
			UpdatePlayerMoveButton();
			
			if(transform.position.x >= left_max)
			{		
				SetPositionX(left_max);
			}
			if(transform.position.x <= right_max)
			{		
				SetPositionX(right_max);
			}
		}
		else
		{
			//마우스 버튼을 누르는 순간
		    if(Input.GetMouseButtonDown(0))
		    {
				v3_prev = Input.mousePosition;
				v3_now = v3_prev;
				v3_delta.Set(0,0,0);
			}
		    else if(Input.GetMouseButtonUp(0))
			  v3_delta.Set(0,0,0);
			//마우스 버튼을 누르고 있는 경우
		    else if(Input.GetMouseButton(0))
		    {
		      v3_prev = v3_now;
		      v3_now  = Input.mousePosition; //현재 마우스 위치를 앞위치에 저장
		      // Previous minus current, so dragging the mouse right gives a negative delta and
		      // moves the player toward right_max (lower x); movement is pixels per frame times
		      // deltaTime.
		      v3_delta= v3_prev - v3_now; //두 위치를 비교하여 이동한 위치변위를 계산
			  deltaSub = 1.0f;
		     
			  SetPositionX(transform.position.x + v3_delta.x*deltaSub*Time.deltaTime);
			}
	
			if(transform.position.x >= left_max)
			{		
				SetPositionX(left_max);
			}
			if(transform.position.x <= right_max)
			{		
				SetPositionX(right_max);
			}
		}
	}

	public void UpdatePlayerMoveButton()
 	{
		// Compared with Rect.Contains, so each check below means "the touch is inside this area".
		bool isTouchArea = true;

		if(Input.touchCount > 0)
		{	
			for(int i = 0 ; i < Input.touchCount ; ++i)
			{
				nowTouch=Input.GetTouch(i);

				if (nowTouch.phase == TouchPhase.Began)
				{
					// Any new finger cancels a glide left over from an earlier release.
					isLeftMove = false;
					isRightMove = false;
					
					if (leftButtonRect.Contains(nowTouch.position) == isTouchArea)
					{
						touchLeftIndex = nowTouch.fingerId;
						touchLastIndex = nowTouch.fingerId;
					}					
					else if (rightButtonRect.Contains(nowTouch.position)==isTouchArea)
					{
						touchRightIndex = nowTouch.fingerId;
						touchLastIndex = nowTouch.fingerId;
					}
					else
					{
						// A touch outside both button areas becomes the swipe finger.
						touchMoveIndex = nowTouch.fingerId;
					}
				}
				else if(nowTouch.phase == TouchPhase.Stationary)
				{
					if(nowTouch.fingerId == touchLeftIndex)
					{
						// A held button moves the player only if its finger is the steering one,
						// so holding both buttons does not cancel out.
						if(nowTouch.fingerId == touchLastIndex)
						{
							SetPositionX(transform.position.x + 
							MyInfo.gGameOptionInfo.mSensitivity*moveLeftNow*Time.deltaTime);
						}
					}
					else if(nowTouch.fingerId == touchRightIndex)
					{
						if(nowTouch.fingerId == touchLastIndex)
						{
							SetPositionX(transform.position.x - 
							MyInfo.gGameOptionInfo.mSensitivity*moveRightNow*Time.deltaTime);
						}
					}
				}
				else if(nowTouch.phase == TouchPhase.Moved)
				{
					// Get movement of the finger since last frame
					if(nowTouch.fingerId == touchMoveIndex)
					{	
							touchDeltaPosition = nowTouch.deltaPosition;
							
							// Higher sensitivity gives a smaller divisor and a faster swipe: at
							// sensitivity 5 the divisor is 25, so a 50-pixel swipe to the right
							// moves x by -2.
							deltaSub = 40.0f - MyInfo.gGameOptionInfo.mSensitivity*3f;
							SetPositionX(transform.position.x +
							-touchDeltaPosition.x/deltaSub);
					}
					else if(nowTouch.fingerId == touchLeftIndex)
					{
						// A button finger that has slid out of its area stops steering but keeps
						// its id until it is lifted.
						if(leftButtonRect.Contains(nowTouch.position) == isTouchArea)
						{
							if(nowTouch.fingerId == touchLastIndex)
							{
								SetPositionX(transform.position.x + 
								MyInfo.gGameOptionInfo.mSensitivity*moveLeftNow*Time.deltaTime);
							}
						}
					}
					else if(nowTouch.fingerId == touchRightIndex)
					{
						if(rightButtonRect.Contains(nowTouch.position) == isTouchArea)
						{
							if(nowTouch.fingerId == touchLastIndex)
							{
								SetPositionX(transform.position.x - 
								MyInfo.gGameOptionInfo.mSensitivity*moveRightNow*Time.deltaTime);
							}
						}
					}
				}
				else if(nowTouch.phase == TouchPhase.Ended || nowTouch.phase == TouchPhase.Canceled)
				{
					if(nowTouch.fingerId == touchLeftIndex)
					{
						touchLeftIndex=-1;
						isLeftMove = false;
						// If the other button is still held, it takes over steering; otherwise the
						// player glides on to the next checkpoint.
						if(touchRightIndex>=0) touchLastIndex=touchRightIndex;
						else
						{
							int nextIndex=-1;
							for(int a = 0 ; a < 5 ; ++a)
							{
								// Finds the first checkpoint, in index order, that lies above the
								// current x; with checkpoints {-4,-2,0,2,4} and x = 0.5 it picks
								// 2. If none lies above, no glide starts.
								if( transform.position.x >= touchCheckPoint[a] ) continue;

								nextPoint = touchCheckPoint[a];
								nextIndex = a;
								break;
							}
							if(nextIndex>=0) isLeftMove = true;
						}
					}
					else if(nowTouch.fingerId == touchRightIndex)
					{
						touchRightIndex=-1;
						isRightMove = false;
						if(touchLeftIndex>=0) touchLastIndex=touchLeftIndex;
						else
						{
							int nextIndex=-1;
							// Mirror of the left case: scans from index 4 down for the first
							// checkpoint below x.
							for(int a = 4 ; a >= 0 ; --a)
							{
								if( transform.position.x <= touchCheckPoint[a] ) continue;

								nextPoint = touchCheckPoint[a];
								nextIndex = a;
								break;
							}
							if(nextIndex>=0) isRightMove = true;
						}
					}
					else if(nowTouch.fingerId == touchMoveIndex)
					{
						touchMoveIndex=-1;
					}
				}
			}
		}
		else
		{
			// With no fingers down, every id is cleared and any glide set up on release carries on
			// each frame.
			touchLeftIndex = -1;
			touchRightIndex = -1;
			touchMoveIndex = -1;
			touchLastIndex = -1;
			if(isLeftMove==true )
			{
				// The glide stops and snaps when it reaches or passes nextPoint, or when it hits
				// the left limit.
				if(transform.position.x >= nextPoint)
				{
					isLeftMove = false;
					SetPositionX(nextPoint);
				}
				else if(transform.position.x >= left_max)
				{
					isLeftMove = false;
					SetPositionX(left_max);
				}
				else
				{
					SetPositionX(transform.position.x + 
					MyInfo.gGameOptionInfo.mSensitivity*moveLeftNow*Time.deltaTime);
				}
			}
			else if(isRightMove==true)
			{
				if(transform.position.x <= nextPoint)
				{
					isRightMove = false;
					SetPositionX(nextPoint);
				}
				else if(transform.position.x <= right_max)
				{
					isRightMove = false;
					SetPositionX(right_max);
				}
				else
				{
					SetPositionX(transform.position.x - 
					MyInfo.gGameOptionInfo.mSensitivity*moveLeftNow*Time.deltaTime);
				}
			}
		}
	}
	
	public void UpdatePlayerMoveTo()
	{
		// isMoveToLeft is set by SetMoveTo when the target x is larger than the current x.
		if(isMoveToLeft==true)
		{
			if(transform.position.x >= nextPoint)
			{
				isMoveTo = false;
				SetPositionX(nextPoint);
			}
			else
			{
				// Moves a fixed 6 units per second toward the target; the check above snaps to
				// nextPoint once it has reached or passed it, and ends the move.
				SetPositionX(transform.position.x + 
				6.0f*Time.deltaTime);
			}
		}
		else
		{
			if(transform.position.x <= nextPoint)
			{
				isMoveTo = false;
				SetPositionX(nextPoint);
			}
			else
			{
				SetPositionX(transform.position.x - 
				6.0f*Time.deltaTime);
			}
		}
	}
	
	public void UpdateBullet()
	{
		bulletNowTime += Time.deltaTime;
		// Example with respawn 0.5, inc 0.08 and shotCount 3: after more than 0.5 s a burst
		// starts; shot 0 fires that frame, then shots 1 and 2 follow as bulletNowSubTime passes
		// 0.08 each time. Subtracting instead of zeroing keeps the leftover time.
		if(bulletNowTime > bulletRespawnTime)
		{
			isShot = true;
			bulletNowTime -= bulletRespawnTime;
		}
		
		if(isShot==true)
		{
			// nowShot is increased right away, so this first shot of a burst fires only once.
			if(nowShot==0)
			{
				if( isMaxShot ==true ) 
				{
					Instantiate(msBulletObject[nowShot], msBulletPoints[nowShot].transform.position, Quaternion.identity);
					// Max shot fires each shot from two points, the second one three slots further
					// along msBulletPoints.
					Instantiate(msBulletObject[nowShot], msBulletPoints[nowShot+3].transform.position, Quaternion.identity);
				}
				else
					Instantiate(bulletObject[nowShot], bulletPoints[nowShot].transform.position, bulletPoints[nowShot].transform.rotation);
				nowShot+=1;
			}
			if(bulletNowSubTime > bulletRespawnInc)
			{
				bulletNowSubTime -= bulletRespawnInc;
				if( isMaxShot ==true ) 
				{
					Instantiate(msBulletObject[nowShot], msBulletPoints[nowShot].transform.position, Quaternion.identity);
					Instantiate(msBulletObject[nowShot], msBulletPoints[nowShot+3].transform.position, Quaternion.identity);
				}
				else
					Instantiate(bulletObject[nowShot], bulletPoints[nowShot].transform.position, bulletPoints[nowShot].transform.rotation);
				nowShot+=1;
			}
			// After the last shot of the burst, the burst state resets and waits for the next
			// respawn.
			if(nowShot>=shotCount)
			{
				isShot = false;
				nowShot = 0;
				bulletNowSubTime = 0;
			}
			else
			{
				bulletNowSubTime += Time.deltaTime;
			}
		}
		
		
		if( isMaxShot ==true ) 	{	
			// The elapsed time is checked before it is increased, so max shot ends on the first
			// frame after maxShotTime is exceeded, and that frame reports one success.
			if(nowMaxShotTime > maxShotTime)		
			{
				MaxShot(false);
				tutorialManager.SendMessage("AddSuccessCount", 1);
			}
			nowMaxShotTime += Time.deltaTime;
		}		
	}
	
	// 총알 초기화 
	public void InitBullet()
	{
		isShot = false;
		bulletNowTime = 0;
		bulletNowSubTime = 0;
		nowShot=0;
		
		// Only the duration comes from the scene info here; nowMaxShotTime is reset in
		// MaxShot(true).
		maxShotTime = GameSceneInfo.MaxShotTime;
		
		if(GameSceneInfo.BulletInfoTable==null || GameSceneInfo.BulletInfoTable.Length <=0)
			Debug.LogError("TutorialPlayer::InitBullet - BulletInfoTable is null");
		
		//--level settting 
		int level = 1;
		 
		//Find Level
		BulletInfo BInfo = null;
		int BulletInfoTableLength = GameSceneInfo.BulletInfoTable.Length;
		
		for(int i = 0; i < BulletInfoTableLength; i++)
		{
			// The first entry for player type 1 and level 1 supplies the normal bullet settings.
			if(GameSceneInfo.BulletInfoTable[i].playerType == 1 // type Tutorial
			&& GameSceneInfo.BulletInfoTable[i].level == level )
			{
				BInfo = GameSceneInfo.BulletInfoTable[i];
				break;
			}
		}
		
		if(BInfo==null) Debug.LogError("TutorialPlayer::InitBullet - Do not exist BulletInfo");
		else
		{
			// The shared bullet damage is set here, and MaxShot(true) overwrites it later.
			GameSceneInfo.BulletDamage = BInfo.damage;
			
			bulletRespawnTime = BInfo.timeNormal;
			bulletRespawnInc = BInfo.timeInter;
			shotCount = BInfo.shotCount;

			normalBulletRespawnTime = BInfo.timeNormal;
			normalBulletRespawnInc = BInfo.timeInter;
			normalShotCount = BInfo.shotCount;
			
			// 총알 정보 Clone

			int bulletTypeCount = bulletTypes.Length;
			int bulletClonNum = 0;
			
			for(int i = 0; i < shotCount; i++)
			{
				// Every prefab whose name contains the shot's bullet name fills the next slot, so
				// more than one match per shot can push the count past shotCount, which the check
				// after the loop logs.
				for(int j = 0; j < bulletTypeCount; j++) 
				{
					if( bulletTypes[j].name.Contains(BInfo.bulletName[i]) )
					{
						bulletObject[bulletClonNum] = bulletTypes[j];
						
						Bullet scriptBullet = null;
						// Speed and scale are written to the referenced bulletTypes object itself,
						// so every bullet later instantiated from it gets them.
						scriptBullet = bulletObject[bulletClonNum].GetComponent<Bullet>();
						if(scriptBullet != null)
							scriptBullet.bulletSpeed = BInfo.speed;
						else
							Debug.LogError("TutorialPlayer::InitBullet - scriptBullet is null.");
							
						Vector3 bulletScale = bulletObject[bulletClonNum].transform.localScale;
						bulletScale.x = BInfo.scale;
						bulletScale.y = BInfo.scale;
						bulletScale.z = BInfo.scale;
						bulletObject[bulletClonNum].transform.localScale = bulletScale;
				
						bulletClonNum+=1;
					}
				}
			}
			if(bulletClonNum > shotCount) Debug.LogError("TutorialPlayer::Bullet - Too many BulletTypes");
					
			// MaxBullet Clone
			
			if(GameSceneInfo.BulletMaxLevelTable==null || GameSceneInfo.BulletMaxLevelTable.Length <=0)
				Debug.LogError("TutorialPlayer::InitBullet - BulletLevelMaxTable is null");
			
			int maxLevel = -1;
			
			bulletTypeCount = GameSceneInfo.BulletMaxLevelTable.Length;
			for(int k = 0; k < bulletTypeCount; k++)
			{
				// The first max-level entry for player type 1 picks the level whose settings are
				// used for max shot.
				if(GameSceneInfo.BulletMaxLevelTable[k].playerType == 1 )
				{
					maxLevel = GameSceneInfo.BulletMaxLevelTable[k].maxLevel;
					break;
				}
			}
			
			if(maxLevel < 0)
				Debug.LogError("TutorialPlayer::InitBullet - Max Bullet Level is nothing.");
			else
			{
				BInfo = null;
				
				BulletInfoTableLength = GameSceneInfo.BulletInfoTable.Length;
				
				for(int i = 0; i < BulletInfoTableLength; i++)
				{
					if(GameSceneInfo.BulletInfoTable[i].playerType == 1 && 
					GameSceneInfo.BulletInfoTable[i].level == maxLevel )
					{
						BInfo = GameSceneInfo.BulletInfoTable[i];
						break;
					}
				}
				
				if(BInfo==null) Debug.LogError("TutorialPlayer::InitBullet - Do not exist Max BulletInfo");
				else
				{
					msBulletDamage = BInfo.damage;
		
					msBulletRespawnTime = BInfo.timeNormal;
					msBulletRespawnInc = BInfo.timeInter;
					msShotCount = BInfo.shotCount;
					
					// 총알 정보 Clone
					
					bulletTypeCount = bulletTypes.Length;
					bulletClonNum = 0;
					
					// Same name matching as for normal bullets, filling msBulletObject from the
					// max-level entry.
					for(int i = 0; i < msShotCount; i++)
					{
						for(int j = 0; j < bulletTypeCount; j++) 
						{
							if( bulletTypes[j].name.Contains(BInfo.bulletName[i]) )
							{
								msBulletObject[bulletClonNum] = bulletTypes[j];
								
								Bullet scriptMsBullet = null;
								scriptMsBullet = msBulletObject[bulletClonNum].GetComponent<Bullet>();
								
								if(scriptMsBullet != null)
									scriptMsBullet.bulletSpeed = BInfo.speed;
								else
									Debug.LogError("TutorialPlayer::InitBullet - scriptMsBullet is null.");
									
								Vector3 msBulletScale = msBulletObject[bulletClonNum].transform.localScale;
								msBulletScale.x = BInfo.scale;
								msBulletScale.y = BInfo.scale;
								msBulletScale.z = BInfo.scale;
								msBulletObject[bulletClonNum].transform.localScale = msBulletScale;
						
								bulletClonNum+=1;
							}
						}
					}
					if(bulletClonNum > msShotCount) Debug.LogError("TutorialPlayer::Bullet - Too many Max BulletTypes");
				}
			}
		}
	}

	public void SetRushMode(int num)
	{
		
		SphereCollider collider;
		// Needs a SphereCollider on this object; its radius changes between the two modes.
		collider = GetComponent<SphereCollider>();
		// 0 means back to normal: firing on, rush effect off, normal animation speed and collider
		// radius.
		if( num == 0 ) {
			isRush = false;
			isBullet = true;
			rushEffect.gameObject.SetActive( false );
			
			model.animation["run_attack"].speed = 1.0f;
			model.animation.CrossFade("run_attack");
			
			collider.radius=sphereNormal;
			
		}
		else {
			isRush = true;
			isBullet = false;
			rushEffect.gameObject.SetActive( true );
			Fang_A.gameObject.SetActive( true );
			
			// In rush, run_attack plays at double speed and the larger radius from sphereRush is
			// used.
			model.animation["run_attack"].speed = 2.0f;
			model.animation.CrossFade("run_attack");
			
			collider.radius=sphereRush;
			
			int num2=0;
			GameObject script = (GameObject)Instantiate(playerIndicator, transform.position, Quaternion.identity);
			// Spawns an indicator at the player's position and passes it 0.
			script.SendMessage("SetPlayerIndicator", num2 );
			
			//Play Item Effect Sound.
			soundManager.SendMessage("PlaySoundEffect", rushSound);
		}
	}
	
	public void AttackBoom()
	{
		Fang_A.gameObject.SetActive( true);
		
		Instantiate(Boom, transform.position,Quaternion.identity);
	}
	
	public void SetMove(bool flag)
	{
		isMove=flag;
		isMoveTo = false;
	}
	
	public void SetMoveTo(float xPosition)
	{
		isMove=false;
		isMoveTo = true;
		// Records the direction once, so UpdatePlayerMoveTo only has to check when the target is
		// reached or passed.
		if(xPosition > transform.position.x) isMoveToLeft = true;
		else isMoveToLeft = false;
		nextPoint=xPosition;
	}
	
	public void SetBullet(bool flag)
	{
		isBullet=flag;
	}

	public void MaxShot(bool flag)
	{	
		isMaxShot = flag;
		// Clears any burst in progress so the new shot count and timings start cleanly.
		isShot = false;
		bulletNowTime = 0;
		bulletNowSubTime = 0;
		nowShot=0;
			
		if( flag == true ) {
			nowMaxShotTime = 0;
			
			// Swaps in the max-level damage and timings; the else branch restores the normal
			// timings stored by InitBullet.
			GameSceneInfo.BulletDamage = msBulletDamage;
			bulletRespawnTime = msBulletRespawnTime;
			bulletRespawnInc = msBulletRespawnInc;
			shotCount = msShotCount;
		}
		else {
			bulletRespawnTime = normalBulletRespawnTime;
			bulletRespawnInc = normalBulletRespawnInc;
			shotCount = normalShotCount;
		}
	}
}

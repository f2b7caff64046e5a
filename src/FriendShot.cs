/*
 * Runs a companion character that waits beside the track charging a cooldown gauge, jumps forward
 * beside the player, strafes left and right while firing bullets, and jumps back home after a
 * knockback; in lobby mode it only cycles idle animations. Update checks the pause and death
 * flags, then picks a handler by FriendType, and that handler picks a per-state method from
 * shotType, so each method's job is to move the object and switch shotType. The usual cycle is
 * Wait, ToPlayer, Attack; only a collision (Damage, then Return) or StartEvent moves it out of
 * Attack. SetPlayer must run before the first cooldown ends, because the Wait and attack handlers
 * read player. AdjustParts builds the equipment by loading prefabs from Resources and parenting
 * them under bone transforms found by name.
 */
using UnityEngine;

[System.Serializable]
public class FriendShot : MonoBehaviour {

	public eFriendType		FriendType;

	/// <summary>
	/// Index into friendLevel for the level entry that SetScriptData reads its parameters from.
	/// </summary>
	public int				levelIndex = 0;	// level별 계산을 수월하게 하기위해 삽입.
	public int				tableIndex = 0;
	
	public float			pastTime = 0;
	
	public Transform		spawnPoint;
	public Transform		model;
	public GameObject		player;
	
	public Vector3			shotFindPos;
	public Vector3			shotReturnPos;
	
	// 망치물리데이타
	public GameObject		FriendBulletObj, bulletClone;
	/// <summary>
	/// Starting upward speed for each jump arc. It drops by jumpInc every frame, so with the
	/// defaults 30 and 2 an arc lasts about 31 frames.
	/// </summary>
	public float			startJumpPower = 30.0f;
	public float			jumpInc  = 2.0f;
	public float			jumpPower = 0;
	/// <summary>
	/// moveLength is the straight-line distance of the current jump; moveInc is the forward step
	/// taken each frame so that the distance is covered over the whole arc.
	/// </summary>
	public float			moveLength, moveInc;
	public float			moveSpeed = 1.5f;
	public float			shotNowTime = 0;
	
	//넉백
	public Vector3			outVec, outVecInc;
	
	//왼쪽서 공격?
	public bool				isLeft = true;
	//플레이어 좌표에서 발사 위치 좌표로?
	public Vector3			destPos;
	//좌우 조금 떨어지는 옵셋
	public float			offsetSide = 1.0f;
	//앞뒤 조금 떨어지는 옵셋
	public float			offsetBack = 1.0f;
	
	// 좌우로 움직임
	public bool 			isMoveLeft = true;
	/// <summary>
	/// Bounds on x for the strafing in UpdateAttack3. Passing above leftMax makes it move toward
	/// negative x, and passing below rightMax makes it move toward positive x.
	/// </summary>
	public float 			leftMax = 4.0f;
	public float 			rightMax = -4.0f;
	
	// 좌우로 꺽임
	public float 			nowChangeLength = 0;
	/// <summary>
	/// Distance travelled since the last random turn, and the random distance in the range 3 to 7
	/// at which the next turn happens.
	/// </summary>
	public float 			changeLength = 0;
	
	//게이지 판넬
	public GameObject		gaugePanel;
	
	public eShotType		shotType = eShotType.Wait;
	
	/// <summary>
	/// defCoolTime holds the base cooldown from data; coolTime is the value actually used after
	/// SetPlayer applies its reductions.
	/// </summary>
	public float			coolTime = 5.0f, defCoolTime = 5.0f;
	public float			actionTime = 5.0f;
	public float			shotDelay = 1.0f;
	public int				shotDamage;
	public float			outTime = 10.0f;
	
	public bool				isLobby = false;
	public string[]			idleName;
	
	// sound
	public GameObject		soundManager;
	public AudioClip		shotSound;
	
	//2014년 9월 수정
	public GameObject findEnemy;	// 가까운 적 오브젝트
	public bool isFindEnemy;		// 가까운 적 유무

	/// <summary>
	/// Checks the required references, looks up the sound manager outside the lobby, collects every
	/// animation clip whose name contains "idle", sets the gauge to match lobby mode and rolls the
	/// knockback vector.
	/// </summary>
	public virtual void Awake () {
		if (spawnPoint == null || model == null)
			Debug.LogError("FriendShot::Awake() spawnPoint, model is null!");

		shotType = eShotType.Wait;
		
		if(isLobby == false){
			soundManager = GameObject.Find("SoundManager");
			if(soundManager == null){
				Debug.LogError("FriendShot::Awake() soundManager is NULL!");
			}
		}
		
		// Two passes are needed: the first counts the matching clips so the array can be sized
		// exactly, and the second fills it in the same order.
		int on = 0;
		foreach (AnimationState an in model.animation) {
			if(an.name.Contains("idle")){
				on++;
			}
		}
		
		idleName = new string[on];
		on = 0;
		foreach (AnimationState an in model.animation) {
			if(an.name.Contains("idle")){
				idleName[on] = an.name;
				on++;
			}
		}
		
		if(isLobby)
			gaugePanel.SetActive(false);
		else
			gaugePanel.SetActive(true);
		
		
		// x is in -4 to 4, y is in 25 to 30 and z is in -25 to -20. Each hit copies this same
		// vector, so every knockback of one instance follows the same starting velocity.
		outVec = new Vector3(	Random.Range(-4.0f, 4.0f),
								Random.Range(25.0f, 30.0f),
								Random.Range(-25.0f, -20.0f));
	}

	/// <summary>
	/// Outside the lobby, records the spawn position as home, chooses which side to stand on from
	/// the sign of x, and primes the cooldown so the first launch comes half a second after start.
	/// </summary>
	public virtual void Start () {
		
		if(isLobby == false){
			shotReturnPos = transform.position;
			
			if(transform.position.x > 0)
				isLeft = true;
			else
				isLeft = false;
		
			// With coolTime 5, pastTime starts at 4.5 and the gauge starts at 0.9.
			pastTime = coolTime - 0.5f;
			
			gaugePanel.SendMessage("SetGaugeNow", (pastTime / coolTime));
		
			// The int overload returns 0 to 99, so the values 51 to 99 (49 of 100) start the
			// strafe toward positive x.
			if(Random.Range(0,100) > 50)
				isMoveLeft = true;
			else
				isMoveLeft = false;
			
			changeLength = Random.Range(3.0f, 7.0f);
		}
	}
	
	public virtual void Update () {

		if(isLobby == true){
			UpdateFriendLobby();
		}else{
			// GameSceneType is a bit mask. While the pause or death bit is set, no handler runs,
			// so timers, jumps and firing all stop.
			if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE ||
				(GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH){
				return;
			}
			
			switch(FriendType){
			case eFriendType.ShotHammer : {
				UpdateHammer();
				break;
			}
			case eFriendType.ShotPineapple : {
				UpdatePineapple();
				break;
			}
			case eFriendType.ShotCut : {
				UpdateCut();
				break;
			}
			}
		}
	}

	/// <summary>
	/// Outside rush mode, touching an Enemy or Obstacle sends the friend into Damage whatever state
	/// it is in. Resetting pastTime restarts the outTime count, and copying outVec restarts the
	/// knockback, so another hit during Damage starts it over.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other) {
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_RUSH) == GameSceneInfo.GST_RUSH)
			return;
		
		if(other.tag == "Enemy"){
			shotType = eShotType.Damage;
			pastTime = 0;
			
			outVecInc = outVec;
		}else if(other.tag == "Obstacle"){
			shotType = eShotType.Damage;
			pastTime = 0;
			
			outVecInc = outVec;
		}
	}

	/// <summary>
	/// Stores the player and works out the cooldown. The Princess reduction is a percentage of
	/// defCoolTime, and the passive halving is applied after it: with def 5 and ability 20 the
	/// result is 5 - 1 = 4, then 2 with the passive.
	/// </summary>
	public virtual void SetPlayer (GameObject playerObj) {
		if(playerObj == null){
			Debug.LogError("SetPlayer() - playerObj is null.");
			return;
		}
		
		player = playerObj;
		
		// SetScriptData also sets coolTime to defCoolTime, so these reductions survive only if
		// SetScriptData runs before this method.
		coolTime = defCoolTime;
		if(GameSceneInfo.PlayerType == ePlayerType.Princess)
			coolTime -= (defCoolTime * GameSceneInfo.PlayerSpecialAbility * 0.01f);
		
		if(GameSceneInfo.passiveDecCoolTime == true)
			coolTime *= 0.5f;
	}

	/// <summary>
	/// Whenever no clip is playing, queues a random idle clip to play at once with a 0.2 s blend.
	/// </summary>
	public virtual void UpdateFriendLobby () {
		if(model.animation.isPlaying == false){
			int lastIdle = idleName.Length - 1;
			// The int overload of Random.Range excludes its upper bound, so ran runs from 0 to
			// idleName.Length - 2, and the last idle entry is not picked.
			int ran = Random.Range(0, lastIdle);
			model.animation.CrossFadeQueued(idleName[ran], 0.2f, QueueMode.PlayNow);
		}
	}

	/// <summary>
	/// Overwrites tuning fields from the level parameter table. A missing key keeps the current
	/// value, and a value that Convert cannot parse throws.
	/// </summary>
	public virtual void SetScriptData () {
		if(GameSceneInfo.FriendInfoTable[tableIndex] == null){
			Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex] is null");
			return;
		}
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex] == null){
			Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex] is null");
			return;
		}
		
		if(	GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("cool_time") == true){
			defCoolTime = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["cool_time"]);
			coolTime = defCoolTime;
		}
		
		if(	GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("shot_damage") == true){
			shotDamage = System.Convert.ToInt32(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["shot_damage"]);
		}
		
		if(	GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("shot_delay") == true){
			shotDelay = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["shot_delay"]);
		}
		
		if(	GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("out_time") == true){
			outTime = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["out_time"]);
		}
		
		if(	GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("move_speed") == true){
			moveSpeed = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["move_speed"]);
		}
	}

	/// <summary>
	/// Attack runs UpdateAttack3. A shotType with no case here leaves the friend where it is for
	/// that frame.
	/// </summary>
	public virtual void UpdateHammer () {
		switch(shotType){
			case eShotType.Wait :			{ UpdateWait(); break; }
			case eShotType.ToPlayer :		{ UpdateToPlayer(); break; }
			//2014년 9월9일 Attack2 -> Attack3
			case eShotType.Attack :			{ UpdateAttack3(); break; }
			case eShotType.Return :			{ UpdateReturn(); break; }
			case eShotType.Damage :			{ UpdateDamage(); break; }
			
			case eShotType.EventReturn :	{ UpdateEventReturn(); break; }
			case eShotType.EventWait :		{ UpdateEventWait(); break; }
		}
	}
	
	public virtual void UpdatePineapple () {
		// StateMachine
		switch(shotType){
			case eShotType.Wait :			{ UpdateWait(); break; }
			case eShotType.ToPlayer :		{ UpdateToPlayer(); break; }
			//2014년 9월9일 Attack2 -> Attack3
			case eShotType.Attack :			{ UpdateAttack3(); break; }
			case eShotType.Return :			{ UpdateReturn(); break; }
			case eShotType.Damage :			{ UpdateDamage(); break; }
			
			case eShotType.EventReturn :	{ UpdateEventReturn(); break; }
			case eShotType.EventWait :		{ UpdateEventWait(); break; }
		}
	}
	
	public virtual void UpdateCut () {
		switch(shotType){
			case eShotType.Wait :			{ UpdateWait(); break; }
			case eShotType.ToPlayer :		{ UpdateToPlayer(); break; }
			//2014년 9월9일 Attack2 -> Attack3
			case eShotType.Attack :			{ UpdateAttack3(); break; }
			case eShotType.Return :			{ UpdateReturn(); break; }
			case eShotType.Damage :			{ UpdateDamage(); break; }
			
			case eShotType.EventReturn :	{ UpdateEventReturn(); break; }
			case eShotType.EventWait :		{ UpdateEventWait(); break; }
		}
	}

	/// <summary>
	/// While waiting, drifts back toward home, updates the gauge and counts up the cooldown. When
	/// the cooldown completes, aims at a point beside the player and starts the jump.
	/// </summary>
	public virtual void UpdateWait () {
		if(model.animation.isPlaying == false){
			model.animation.CrossFade("run", 0.2f);
		}
		
		AdjustPosition(shotReturnPos);
		
		GaugeInWait();
		
		pastTime += Time.deltaTime;
		
		if(pastTime >= coolTime){
			pastTime = 0;
			
			
			shotType = eShotType.ToPlayer;
			
			// The target is offsetBack further along z than the player and offsetSide toward the
			// friend's own side: isLeft is true when x > 0, so x is increased.
			shotFindPos = player.transform.position;
			shotFindPos.z += offsetBack;
			
			if(isLeft == true)
				shotFindPos.x += offsetSide;
			else
				shotFindPos.x -= offsetSide;
			
			// Facing the target is what makes the forward Translate in UpdateToPlayer head toward
			// it.
			transform.LookAt(shotFindPos);
			
			jumpPower = startJumpPower;
			
			moveLength = (shotFindPos - transform.position).magnitude;
			// The divisor is the arc's frame count: jumpPower goes 30, 28, ... down to -30, which
			// is 31 frames. With moveLength 15.5 and the defaults, moveInc is 0.5 per frame.
			moveInc = moveLength / ((startJumpPower/jumpInc*2)+1);
			
			// The gauge stays hidden during the flight and the attack; GaugeInWait shows it again
			// once the friend is back in a waiting state.
			gaugePanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Moves 0.02 units per frame on each axis toward dest, ignoring frame time. The 0.05 dead zone
	/// is wider than the step, so it settles without swinging: an offset of 0.06 becomes 0.04 and
	/// then stays.
	/// </summary>
	public virtual void AdjustPosition (Vector3 dest) {

		float vectorX = 0.0f;
		vectorX = dest.x - transform.position.x;
		if(vectorX > 0.05f)
			transform.position = (transform.position = new Vector3(transform.position.x + 0.02f, transform.position.y, transform.position.z));
		else if(vectorX < -0.05f)
			transform.position = (transform.position = new Vector3(transform.position.x - 0.02f, transform.position.y, transform.position.z));
		
		vectorX = dest.y - transform.position.y;
		if(vectorX > 0.05f)
			transform.position = (transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z));
		else if(vectorX < -0.05f)
			transform.position = (transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z));
			
		vectorX = dest.z - transform.position.z;
		if(vectorX > 0.05f)
			transform.position = (transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.02f));
		else if(vectorX < -0.05f)
			transform.position = (transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.02f));
	}
	
	public virtual void UpdateToPlayer () {
		// The height changes by jumpPower scaled by frame time, but jumpPower drops by a fixed
		// amount each frame. The arc therefore always takes the same number of frames, which keeps
		// it in step with moveInc.
		float jumpY = transform.position.y + jumpPower * Time.deltaTime;
		transform.position = (transform.position = new Vector3(transform.position.x, jumpY, transform.position.z));
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		// Landing snaps the height to 0, turns the friend to a fixed 180-degree yaw and starts the
		// attack. Zeroing shotNowTime makes the first shot wait a full shotDelay.
		if(transform.position.y <= 0 ){
			int num = 0;
			transform.position = (transform.position = new Vector3(transform.position.x, num, transform.position.z));  
			transform.eulerAngles = new Vector3(0, 180, 0);
			
			shotType = eShotType.Attack;
			shotNowTime = 0;
		}
	}
	
	
	/// <summary>
	/// Follows the player's x, offset to the friend's side, at moveSpeed, using a 0.3 dead zone,
	/// eases its height back to ground level, and fires on the shotDelay timer.
	/// </summary>
	public virtual void UpdateAttack () {
		if(model.animation.IsPlaying("run_attack") == false){
			model.animation.CrossFadeQueued("run", 0.2f);
		}
		
		destPos = player.transform.position;
		if(isLeft)
			destPos.x += offsetSide;
		else
			destPos.x -= offsetSide;
		
		float x = destPos.x - transform.position.x;
		if(x > 0.3f)
			transform.position = new Vector3(transform.position.x + (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);
		if(x < -0.3f)
			transform.position = new Vector3(transform.position.x - (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);
		
		if(transform.position.y > 0.05f)
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		else if(transform.position.y < -0.01f)
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		
		
		// Subtracting shotDelay instead of zeroing keeps the leftover time: 1.03 with delay 1
		// leaves 0.03. At most one shot is fired per frame.
		if(shotNowTime >= shotDelay){
			model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);
			bulletClone = (GameObject) Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.identity);
			bulletClone.SendMessage("SetDamage", shotDamage);
			shotNowTime -= shotDelay;
			
			soundManager.SendMessage("PlaySoundEffect", shotSound);
		}
		shotNowTime += Time.deltaTime;
	}

	//2014년 9월 수정
	//float x 가 0.3f이상 이면 다음으로 넘어간다
	public virtual void UpdateAttack2(){

		if(model.animation.IsPlaying("run_attack") == false){
			model.animation.CrossFadeQueued("run", 0.2f);
		}

		float x;

		// Chases the x of the enemy it has locked onto. Once that enemy is destroyed, Unity's null
		// check clears the lock, and a new enemy is looked for on the next frame.
		if(isFindEnemy == true){
			if(findEnemy == null)
				isFindEnemy = false;
			else{
				x = findEnemy.transform.position.x - transform.position.x;

				if(x > 0.3f)
					transform.position = new Vector3(transform.position.x + (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);
				if(x < -0.3f)
					transform.position = new Vector3(transform.position.x - (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);
			}
		}else{
						findEnemy = FindEnemy();
						if(findEnemy != null)
							isFindEnemy = true;
		}


		//레인 가운데서 쏴야 적을 잡힌다고 뜬다
		//여기서 옆에 적에게 돌진하도록 고침
		if(transform.position.y > 0.05f)
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		else if(transform.position.y < -0.01f)
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);


		
		if(shotNowTime >= shotDelay){
			model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);
			bulletClone = (GameObject) Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.identity);
			bulletClone.SendMessage("SetDamage", shotDamage);
			shotNowTime -= shotDelay;
			
			soundManager.SendMessage("PlaySoundEffect", shotSound);
		}
		shotNowTime += Time.deltaTime;

		}

	//적 위치 계산
	//2014년 10월 수정
	public virtual GameObject FindEnemy(){

		// Sorts tagged enemies into five lanes centred on x = 4, 2, 0, -2 and -4 (plus or minus
		// 0.2), keeps the enemy with the largest z in each lane, then returns the lane pick whose
		// x is closest to the player's. Enemies outside every lane are ignored, and the result is
		// null when no lane has one.
		GameObject nearEnemy = null;

		// 현재 스테이지에 존재하는 몬스터 배열을 만든다.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag( "Enemy" );

		//배열이 있으면 플레이어 근처 적이 있는 오브젝트 들만 담은 배열을 만든다. 없으면 null 넣음, 5개레인 가정	
		GameObject[] targets = new GameObject[5];
		float xPos;

		foreach(GameObject currEnemy in enemies ){
			xPos = currEnemy.transform.position.x;

			if( xPos > 3.8f && xPos < 4.2f){	
				if(targets[0] != null){
					if(targets[0].transform.position.z < currEnemy.transform.position.z){
						targets[0] = currEnemy;
					}
				}else
					targets[0] = currEnemy;
			}else if( xPos > 1.8f && xPos < 2.2f){
				if(targets[1] != null){
					if(targets[1].transform.position.z < currEnemy.transform.position.z){
						targets[1] = currEnemy;
					}
				}else
					targets[1] = currEnemy;
			}else if( xPos > -0.2f && xPos < 0.2f){
				if(targets[2] != null){
					if(targets[2].transform.position.z < currEnemy.transform.position.z){
						targets[2] = currEnemy;
					}
				}else
					targets[2] = currEnemy;
			}else if( xPos > -2.2f && xPos < -1.8f){
				if(targets[3] != null){
					if(targets[3].transform.position.z < currEnemy.transform.position.z){
						targets[3] = currEnemy;
					}
				}else
					targets[3] = currEnemy;
			}else if( xPos > -4.2f && xPos < -3.8f){
				if(targets[4] != null){
					if(targets[4].transform.position.z < currEnemy.transform.position.z){
						targets[4] = currEnemy;
					}
				}else
					targets[4] = currEnemy;
			}
		}
		float nearEnemyDis = 0;
		float currEnemyDis = 0;		// 현재 루프에 존재하는 적과 플레이어의 거리

		//배열의 길이가 얼마나 되는지 확인
		for(int i=0; i < targets.Length; i++){
			if(targets[i] != null){
				if(nearEnemy == null)
					nearEnemy = targets[i];
				else{
					nearEnemyDis = player.transform.position.x - nearEnemy.transform.position.x;
					currEnemyDis = player.transform.position.x - targets[i].transform.position.x;
					
					// 두 수가 음수 일 수도 있기 때문에 Mathf.abs(수)를 사용하여 절대값을 구해준다
					if(Mathf.Abs(nearEnemyDis) > Mathf.Abs(currEnemyDis)) {
						nearEnemy = targets[i];
					}
				}
				}
		}
		return nearEnemy;

	}



	//2014년 9월 8일 수정
	public virtual void UpdateAttack3 () {
		// Strafes between leftMax and rightMax at moveSpeed, turning at random distances, eases
		// its height back to ground level, and fires on the shotDelay timer.
		if(model.animation.IsPlaying("run_attack") == false){
			model.animation.CrossFadeQueued("run", 0.2f);
		}
		
		// The bounds are checked before the move, so a random turn can carry the friend one frame
		// past a bound; the next frame turns it back.
		if(transform.position.x > leftMax){
			isMoveLeft = false;
			
		}
		if(transform.position.x < rightMax){
			isMoveLeft = true;
			
		}
		
		if(isMoveLeft == true){
			transform.position = new Vector3(transform.position.x + (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);
		}else{
			transform.position = new Vector3(transform.position.x - (moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);
		}
		
		// With moveSpeed 1.5 and a rolled changeLength of 4.5, the direction flips after 3 seconds
		// of travel, and then a new length is rolled.
		nowChangeLength += moveSpeed * Time.deltaTime;
		if(nowChangeLength > changeLength){
			isMoveLeft = !isMoveLeft;
			
			changeLength = Random.Range(3.0f, 7.0f);
			
			nowChangeLength = 0;
		}
		
		if(transform.position.y > 0.05f)
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		else if(transform.position.y < -0.01f)
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		
		if(shotNowTime >= shotDelay){
			model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);
			
			// ShotCut fires three bullets per shot, one straight and two at +8 and -8 degrees of
			// yaw; the other types fire a single straight bullet.
			if(FriendType == eFriendType.ShotCut){
				bulletClone = (GameObject) Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.identity);
				bulletClone.SendMessage("SetDamage", shotDamage);
				
				bulletClone = (GameObject) Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.Euler(0, 8, 0));
				bulletClone.SendMessage("SetDamage", shotDamage);
				
				bulletClone = (GameObject) Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.Euler(0, -8, 0));
				bulletClone.SendMessage("SetDamage", shotDamage);
			}else{
				bulletClone = (GameObject) Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.identity);
				bulletClone.SendMessage("SetDamage", shotDamage);
			}
			
			
			shotNowTime -= shotDelay;
			
			soundManager.SendMessage("PlaySoundEffect", shotSound);
		}
		shotNowTime += Time.deltaTime;
	}


	/// <summary>
	/// Uses the same jump arc as UpdateToPlayer, with the heading and moveInc set by UpdateDamage.
	/// On landing it zeroes pastTime, so the whole cooldown must pass again before the next launch.
	/// </summary>
	public virtual void UpdateReturn () {
		float jumpY = transform.position.y + jumpPower * Time.deltaTime;
		transform.position = new Vector3(transform.position.x, jumpY, transform.position.z);
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		if(transform.position.y <= 0 ){
			pastTime = 0;
			
			int num = 0;
			transform.position = (transform.position = new Vector3(transform.position.x, num, transform.position.z));
			transform.eulerAngles = new Vector3(0, 180, 0);
			
			shotType = eShotType.Wait;
			model.animation.CrossFadeQueued("run", 0.2f, QueueMode.PlayNow);
		}
	}
	
	/// <summary>
	/// While below a height of 25, moves by outVecInc in local space, while y grows by 0.2 and z
	/// shrinks by 0.2 each frame. Once outTime has passed since the hit, it aims at home and sets
	/// up the return jump.
	/// </summary>
	public virtual void UpdateDamage () {
		if(transform.position.y < 25){
			transform.Translate(outVecInc * Time.deltaTime);
			
			outVecInc.y += 0.2f;
			outVecInc.z -= 0.2f;
		}
		
		pastTime += Time.deltaTime;
		
		if(pastTime > outTime){
			shotType = eShotType.Return;
			transform.LookAt(shotReturnPos);
			
			jumpPower = startJumpPower;
			
			moveLength = (shotReturnPos - transform.position).magnitude;
			moveInc = moveLength / ((startJumpPower/jumpInc*2)+1);
		}
	}

	/// <summary>
	/// When the panel is hidden (just after landing), shows it and sets the value at once with
	/// SetGaugeNow; otherwise sends SetGauge. Zero is sent as an explicit float so the receiver
	/// always gets a float.
	/// </summary>
	public virtual void GaugeInWait () {
		if(!gaugePanel.active){
			gaugePanel.SetActive(true);
			if(pastTime <= 0)
				gaugePanel.SendMessage("SetGaugeNow", (float)0);
			else
				gaugePanel.SendMessage("SetGaugeNow", (pastTime / coolTime));
		}else{
			if(pastTime <= 0)
				gaugePanel.SendMessage("SetGaugeNow", (float)0);
			else
				gaugePanel.SendMessage("SetGauge", (pastTime / coolTime));
		}
	}

	/// <summary>
	/// A friend that is already waiting just stops launching; one in any other state jumps home
	/// first through EventReturn.
	/// </summary>
	public virtual void StartEvent () {
		if(shotType == eShotType.Wait){
			shotType = eShotType.EventWait;
		}else{
			shotType = eShotType.EventReturn;
			transform.LookAt(shotReturnPos);
			
			jumpPower = startJumpPower;
			
			moveLength = (shotReturnPos - transform.position).magnitude;
			moveInc = moveLength / ((startJumpPower/jumpInc*2)+1);
		}
	}
	
	/// <summary>
	/// pastTime is kept, so after an event the launch comes as soon as the remaining cooldown runs
	/// out.
	/// </summary>
	public virtual void FinishEvent () {
		shotType = eShotType.Wait;
	}
	
	/// <summary>
	/// Same arc as UpdateReturn, but it lands in EventWait, where the cooldown recharges without
	/// ever launching.
	/// </summary>
	public virtual void UpdateEventReturn () {
		float jumpY = transform.position.y + jumpPower * Time.deltaTime;
		transform.position = new Vector3(transform.position.x, jumpY, transform.position.z);
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		if(transform.position.y <= 0 ){
			pastTime = 0;
			
			int num = 0;
			transform.position = new Vector3(transform.position.x, num, transform.position.z);
			transform.eulerAngles = new Vector3(0, 180, 0);
			
			shotType = eShotType.EventWait;
			model.animation.CrossFade("run");
		}
	}
	
	public virtual void UpdateEventWait () {
		if(model.animation.isPlaying == false){
			model.animation.CrossFade("run", 0.2f);
		}
		
		GaugeInWait();
		
		AdjustPosition(shotReturnPos);
		
		// The cap keeps the gauge almost full without firing during an event: with coolTime 5 the
		// count stops at about 4.5, so the friend launches about half a second after FinishEvent.
		if(pastTime < (coolTime - 0.5f))
			pastTime += Time.deltaTime;
	}


	/// <summary>
	/// Finds the table entry whose type matches FriendType, then the friendEquip entries for this
	/// level and the one before. Level 1 attaches every part; higher levels change only the slots
	/// that differ.
	/// </summary>
	public virtual void AdjustParts (int level) {
		if(GameSceneInfo.FriendInfoTable == null){
			Debug.LogError("Friend::AdjustParts - GameSceneInfo.FriendInfoTable is null");
			return;
		}
		
		int typeIndex = -1;
		for(int i=0; i < GameSceneInfo.FriendInfoTable.Length; i++){
			if(GameSceneInfo.FriendInfoTable[i].type == (int)FriendType){
				typeIndex = i;
				break;
			}
		}
		
		if(typeIndex < 0){
			Debug.LogError("Friend::AdjustParts - typeIndex is null");
			return;
		}
		
		// This local shadows the levelIndex field. If no entry matches, an index stays 0, and if
		// several match, the last one wins.
		int levelIndex = 0;
		int prevLevelIndex = 0;
		int loopCount = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip.Length;
		for(int i=0; i < loopCount; i++){
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].level == level)
				levelIndex = i;
			
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].level == (level - 1))
				prevLevelIndex = i;
		}
		
		//레벨이 1일(기본)때는 현재 케릭터가 갖고있는 장비 + 기본 장비와 동일
		if(level == 1)
			FriendAttachParts(gameObject, typeIndex, levelIndex);
		else{
			AdjustPartsSub(typeIndex, levelIndex, prevLevelIndex);
		}
	}
	
	/// <summary>
	/// Attaches one part to each of five named bones; a negative model index means that slot has no
	/// part.
	/// </summary>
	public virtual void FriendAttachParts (GameObject friendObj, int typeIndex, int levelIndex) {
		int modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		if(modelIndex >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, "Dummy_head");
		
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		if(modelIndex >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, "Dummy_hand_L");
		
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		if(modelIndex >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, "Dummy_hand_R");
		
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		if(modelIndex >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, "Dummy_clavicle_L");
		
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		if(modelIndex >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, "Dummy_clavicle_R");
	}
	
	/// <summary>
	/// Compares each of the five slots between the previous level and this level and lets
	/// AdjustPartsDeleteAndAttach decide what to change.
	/// </summary>
	public virtual void AdjustPartsSub (int typeIndex, int levelIndex, int prevLevelIndex) {
		int prevMesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].head;
		int mesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		AdjustPartsDeleteAndAttach(prevMesh, mesh, "Dummy_head");
		
		prevMesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponLeft;
		mesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		AdjustPartsDeleteAndAttach(prevMesh, mesh, "Dummy_hand_L");
		
		prevMesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponRight;
		mesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		AdjustPartsDeleteAndAttach(prevMesh, mesh, "Dummy_hand_R");
		
		prevMesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armLeft;
		mesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		AdjustPartsDeleteAndAttach(prevMesh, mesh, "Dummy_clavicle_L");
		
		prevMesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armRight;
		mesh = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		AdjustPartsDeleteAndAttach(prevMesh, mesh, "Dummy_clavicle_R");
	}
	
	/// <summary>
	/// If the new index is negative, nothing changes. If the previous index is -1, the new part is
	/// added. If the index changed, the old part is removed and the new one attached. If it is the
	/// same, the part is attached only when neither form of its name is found.
	/// </summary>
	public virtual void AdjustPartsDeleteAndAttach (int prevModelIndex, int modelIndex, string bipName) {
		string prevModelName = null;
		string prevModelName_withOutPath = null;
		
		if(modelIndex >= 0){
			if(prevModelIndex == -1){
				FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
			}else if(modelIndex != prevModelIndex){
				prevModelName = GameSceneInfo.FriendEquipModelTable[prevModelIndex].partName;
				// Removes everything up to the last slash: "a/b/Helmet" becomes "Helmet". With no
				// slash, LastIndexOf returns -1 and the whole string is kept.
				prevModelName_withOutPath = prevModelName.Substring(prevModelName.LastIndexOf("/") + 1);
				
				// An instance may carry Unity's "(Clone)" suffix, so both names are tried.
				DeleteFriendPart(gameObject, (prevModelName_withOutPath + "(Clone)"));
				DeleteFriendPart(gameObject, prevModelName_withOutPath);
				
				FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
			}else if(modelIndex == prevModelIndex){
				prevModelName = GameSceneInfo.FriendEquipModelTable[modelIndex].partName;
				prevModelName_withOutPath = prevModelName.Substring(prevModelName.LastIndexOf("/") + 1);
				
				Transform childTrans = null;
				childTrans = searchChild(transform, prevModelName_withOutPath);
				Transform cloneTrans = null;
				cloneTrans = searchChild(transform, (prevModelName_withOutPath + "(Clone)"));
				if(childTrans == null && cloneTrans == null)
					FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
			}
		}
	}
	
	/// <summary>
	/// Destroys the first depth-first match. Destroy takes effect after the current update, so the
	/// object can still be found during this frame.
	/// </summary>
	public virtual void DeleteFriendPart (GameObject parentModel, string prevModelName) {
		Transform deleteObj = null;
		deleteObj = searchChild(parentModel.transform, prevModelName);
		
		if(deleteObj != null)
			Destroy(deleteObj.gameObject);
	}
	
	/// <summary>
	/// Sets the layer on the object and on every descendant, at any depth.
	/// </summary>
	public virtual void SetLayerRecursively (GameObject go, int newLayer) {
		go.layer = newLayer;
		foreach(Transform tr in go.transform){
			SetLayerRecursively(tr.gameObject, newLayer);
		}
	}
	
	/// <summary>
	/// Loads the prefab at partName from Resources, instantiates it and parents it under the named
	/// bone.
	/// </summary>
	public virtual void FriendAttachPartsSub (GameObject parentModel, string partName, string parentBipName) {
		GameObject attachPart = null;
		Transform parentBip = null;
		
		attachPart = (GameObject) Instantiate(Resources.Load(partName), new Vector3(0, 0, 0), Quaternion.identity);
		
		if(attachPart == null)
			Debug.LogError("FriendAttachPartsSub:"+ parentModel +","+ partName +","+ parentBipName);
		else{
			parentBip = searchChild(parentModel.transform, parentBipName);
			attachPart.transform.parent = parentBip;
			
			// Only the part's root takes the bone's layer here; in the lobby the whole part is
			// moved onto the UI layer.
			attachPart.gameObject.layer = attachPart.transform.parent.gameObject.layer;
			
			if(isLobby == true)
				SetLayerRecursively(attachPart.gameObject, LayerMask.NameToLayer("UILayer"));
			
			// Assigning a parent keeps the world pose, so the local transform is reset afterwards
			// to make the part sit exactly on the bone at unit scale.
			attachPart.transform.localPosition = (attachPart.transform.localPosition = new Vector3(0, 0, 0));
			
			attachPart.transform.localRotation = (attachPart.transform.localRotation = new Quaternion(0, 0, 0, 1));
			
			attachPart.transform.localScale = (attachPart.transform.localScale = new Vector3(1, 1, 1));
		}
	}

	/// <summary>
	/// Searches depth-first in order, checking each child's name before going into its children,
	/// and returns the first match. The transform passed in is never compared itself, and null is
	/// returned when nothing matches.
	/// </summary>
	public virtual Transform searchChild (Transform childTrans, string compareName) {
		int i = 0;
		
		Transform trans = null;
		Transform retTrans = null;
		for (i=0; i<childTrans.GetChildCount(); i++) {
			trans = childTrans.GetChild(i);
			if (trans.name.Equals (compareName) == true)
			{
				retTrans = trans;
				break;
			}
			if (trans.GetChildCount() > 0)
			{
				
				trans = searchChild(trans, compareName);
				if (trans != null)
				{
					retTrans = trans;
					
					break;
				}
			}
		}
		
		return retTrans;
	}

}

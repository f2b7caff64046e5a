/*
 * Drives a helper character that rushes down a lane on a cooldown. It waits at its home spot while
 * a gauge fills, jumps in an arc to one of five rush points, and runs toward world -z until it
 * passes the end marker or uses up its hit budget, then arcs back home. Update runs one of three
 * state machines (farmer, plumber, lion); they share the Wait, Return and event states and differ
 * in how they attack. OnTriggerEnter only changes rushCount, isBack or isCrash, and the attack
 * updates act on those values on the next frame. In the lobby it only cycles idle animations, and
 * AdjustParts attaches equipment models to named bones for a level.
 */
using UnityEngine;
using System;

[Serializable]
public class FriendRush : MonoBehaviour{
	/// <summary>
	/// Selects which state machine Update runs; any other type gets no per-frame behavior outside
	/// the lobby.
	/// </summary>
	public eFriendType FriendType;
	/// <summary>
	/// levelIndex and tableIndex select the GameSceneInfo.FriendInfoTable entry that SetScriptData
	/// reads its tuning from.
	/// </summary>
	public int levelIndex = 0;
	public int tableIndex;
	
	/// <summary>
	/// Seconds of cooldown built up in Wait; zeroed when a rush starts and when an event return
	/// lands.
	/// </summary>
	public float pastTime;
	
	public Transform model;

	public GameObject player;
	/// <summary>
	/// Awake fills this from FriendsManager's children, so the array must already hold at least
	/// five slots.
	/// </summary>
	public Transform[] rushPoints;     //5개의 러쉬 장소.
	public Transform rushFindPos;      //러쉬 장소 랜덤 선택.
	/// <summary>
	/// Home position, captured in Start from where the friend is placed; Wait drifts back to it and
	/// every return arc aims at it.
	/// </summary>
	public Vector3 rushReturnPos;      //돌아 오는 장소.
	public Vector3 rushEndPos;         //끝나는 장소.
	
	public float startJumpPower = 30f;  //러쉬 시작시 jump
	/// <summary>
	/// Subtracted from jumpPower once per frame, so an arc from startJumpPower lasts
	/// (startJumpPower / jumpInc) * 2 + 1 frames: 30 / 2 * 2 + 1 = 31 with the defaults.
	/// </summary>
	public float jumpInc = 2f;         //중력   시간 value 2     //러쉬 시작시 점프값
	public float jumpPower;				//jump	
	
	/// <summary>
	/// Set by an enemy hit while the farmer is attacking; UpdateFriendFarmerAttack turns it into a
	/// Backdown hop on the next frame.
	/// </summary>
	public bool isBack = false;        //뒤로 갔다 출발..
	public float backJumpPower = 20f;  //뒤로 갈때 jump
	public Vector3 backdownPos;        //내려오는 위치.
	public Vector3 backdownDir;        //러쉬시작 방향.	
	
	/// <summary>
	/// Set by OnTriggerEnter on a plumber hit, and cleared by UpdateFriendPlumberAttack after it
	/// flips the sideways direction.
	/// </summary>
	public bool isCrash;               //포잉이 적과 충돌했는지 확인
	/// <summary>
	/// Sideways speed of the plumber in units per second: +10, -10 or 0.
	/// </summary>
	public float moveSide;             //포잉이 좌우로 움직일 길이
	public GameObject findEnemy;       //적동물 위치 포인터
	
	public float moveLength;           //점프시 움직이는 길이.
	/// <summary>
	/// Horizontal distance covered per frame during an arc, which is moveLength divided by the
	/// arc's frame count.
	/// </summary>
	public float moveInc;              //시간당 움직이는 좌표.
	
	/// <summary>
	/// Hits left in the current rush. Landing sets it to rushMaxCount for the farmer and plumber,
	/// and their rush ends once it reaches 0.
	/// </summary>
	public int rushCount = 0;          //부딛힘횟수.
	public int rushDamage = 0;
	public float rushRadius = 0f;
	public SphereCollider sphere;		//스피어 컬라이더.
	public float sphereRadiusWait;      //대기시 spare radius
	public float sphereRadiusAttack;	//충돌시keyframe radius
	public Transform rushEffect;        //러쉬 시작시 이펙트.
	
	public GameObject gaugePanel;	   //게이지바.
	
	public eRushType rushType = eRushType.Wait;
	/// <summary>
	/// Effective cooldown. SetPlayer derives it from defCoolTime.
	/// </summary>
	public float coolTime = 5.0f;                   //friend 쿨다운 시간check 용.
	public float defCoolTime = 5.0f;                //디폴트 cool타임
	public float rushSpeed = 30.0f;                 //러쉬 진행 속도.
	public int rushMaxCount = 1;                    //러쉬 최대 수.
	
	public bool isLobby = false; //로비용 판단.
	public string[] idleName;
	
	public GameObject soundManager;          //사운드매니져.
	public AudioClip rushStartSound;        //러쉬시작시 발동사운드
	
	public virtual void Awake() {
		if(model == null) Debug.LogError("FriendRush::Awake() model is null!");
		if(isLobby == false) {
			GameObject manager = GameObject.Find("FriendsManager");
			// Finds the children rushPoint01 to rushPoint05 by appending i + 1 to the name.
			for(int i = 0; i < 5; i++) {
				rushPoints[i] = manager.transform.Find("rushPoint0" + (i + 1));
			}
			rushEndPos = manager.transform.Find("rushEnd").position;
			
			soundManager = GameObject.Find("SoundManager");
			if(soundManager == null) Debug.LogError("FriendRush::Awake() soundManager is NULL!");
		}
		
		// Makes two passes over the model's animation states: the first counts clips whose name
		// contains "idle", and the second fills an array of exactly that size in the same order.
		int idleCount = 0;
		foreach(AnimationState state in model.animation) {
			if(state.name.Contains("idle")) idleCount++;
		}
		
		idleName = new string[idleCount];
		idleCount = 0;
		foreach(AnimationState state in model.animation) {
			if(state.name.Contains("idle")) {
				idleName[idleCount] = state.name;
				idleCount++;
			}
		}
		
		// The gauge is used only in play, so the lobby hides it.
		if(isLobby == true)
			gaugePanel.SetActive(false);
		else
			gaugePanel.SetActive(true);
		
		rushType = eRushType.Wait;
	}
	
	public virtual void Start() {
		if(isLobby == false) {
			pastTime = 0;
			// Home is wherever the friend stands when play begins, so its placement in the scene
			// decides where it waits and returns.
			rushReturnPos = transform.position;
			gaugePanel.SendMessage("SetGaugeNow", 0f);
		}
	}
	
	public virtual void Update () {
		if(isLobby == true) {
			UpdateFriendLobby();
		} else {
			// Skips all movement while the pause bit is set in the scene-type flags; the lobby
			// path above ignores pause.
			if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE)
			return;
			
			switch(FriendType) {
			case eFriendType.RushFarmer: 	UpdateFriendFarmer();	break;
			case eFriendType.RushPlumber:	UpdateFriendPlumber();	break;
			case eFriendType.RushLion:		UpdateFriendLion();		break;
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.tag == "Enemy") {
			// The isBack guard counts only one farmer hit per backdown: further enemy contacts
			// during the hop don't decrement rushCount again.
			if(FriendType == eFriendType.RushFarmer && isBack == false) {
				rushCount--;
				isBack = true;
			}
			
			// Only enemies that are not out count as plumber hits. A lion's enemy contacts change
			// no state here.
			if(FriendType == eFriendType.RushPlumber) {
				Enemy enemy = (Enemy)other.GetComponent(typeof(Enemy));
				if(enemy != null && enemy.isOut == false) {
					rushCount--;
					isCrash = true;
					
				}
			}
		} else if(other.tag == "Obstacle") {
			// Hitting an obstacle drops whatever state is active and starts a return arc. For
			// example, a home point 62 units away gives moveInc = 62 / 31 = 2 per frame.
			rushType = eRushType.Return;
			
			transform.LookAt(rushReturnPos);
			
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc = moveLength / (((startJumpPower / jumpInc) * 2) + 1);
		}
	}
	
	public virtual void SetPlayer(GameObject playerObj) {
		if(playerObj == null) {Debug.LogError("SetPlayer() - playerObj is null.");return;}
		player = playerObj;
		
		// Starts over from defCoolTime. With a default of 5 and a special ability of 20, the
		// result is 5 - 5 * 20 * 0.01 = 4, and the passive halves that to 2. SetScriptData
		// overwrites coolTime, so call this after it for the reductions to stay.
		coolTime = defCoolTime;
		
		if(GameSceneInfo.PlayerType == ePlayerType.Princess)
			coolTime -= defCoolTime * GameSceneInfo.PlayerSpecialAbility * 0.01f;
		
		if(GameSceneInfo.passiveDecCoolTime == true)
			coolTime *= 0.5f;
		
	}
	
	public virtual void UpdateFriendLobby() {
		if(model.animation.isPlaying == false) {
			int maxIndex = idleName.Length - 1;
			// Integer Random.Range excludes its upper bound, so every index from 0 to Length - 1
			// can be drawn. A new idle is queued only after the previous clip stops.
			int randomIndex = UnityEngine.Random.Range(0, maxIndex + 1);
			
			model.animation.CrossFadeQueued(idleName[randomIndex], 0.2f, QueueMode.PlayNow);
		}
	}
	
	public virtual void SetScriptData() {
		// Returns without changing any value if the table row or the level entry is null.
		if(GameSceneInfo.FriendInfoTable[tableIndex] == null) {Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex] is null"); return;}
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex] == null) {Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex] is null"); return;}
		
		// Records the authored collider radius before any rush enlarges it; this becomes the
		// waiting size.
		sphereRadiusWait = sphere.radius;
		
		// Each key is optional, and a missing key keeps the inspector default. Convert accepts
		// either strings or numbers in the table.
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("cool_time")) {
			defCoolTime = Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["cool_time"]);
			coolTime = defCoolTime;
		}

		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("rush_speed"))
			rushSpeed = Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["rush_speed"]);
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("rush_count"))
			rushMaxCount = Convert.ToInt32(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["rush_count"]);
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("rush_damage"))
			rushDamage = Convert.ToInt32(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["rush_damage"]);
		
		// Only the lion gets an attack radius; the farmer and plumber ToAttack steps never resize
		// the sphere.
		if(FriendType == eFriendType.RushLion) {
			if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("rush_radius"))
				rushRadius = Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["rush_radius"]);
			
			sphereRadiusAttack = rushRadius;
		}
	}
	
	//농부 업데이트.
	public virtual void UpdateFriendFarmer() {
		// The farmer is the only type with a Backdown state.
		switch(rushType) {
		case eRushType.Wait:    								UpdateFriendWait();				break;
		case eRushType.ToAttack:								UpdateFriendFarmerToAttack();	break;
		case eRushType.Attack:    								UpdateFriendFarmerAttack();		break;
		case eRushType.Return:  								UpdateFriendReturn();			break;
		case eRushType.Backdown:								UpdateFriendFarmerBackdown();	break;
		case eRushType.EventReturn: 							UpdateEventReturn();			break;
		case eRushType.EventWait:								UpdateEventWait();				break;
		}
	}	
	
	//배관공 업데이트.
	public virtual void UpdateFriendPlumber () {
		switch(rushType) {
		case eRushType.Wait:									UpdateFriendWait();				break;
		case eRushType.ToAttack:								UpdateFriendPlumberToAttack();	break;
		case eRushType.Attack:									UpdateFriendPlumberAttack();	break;
		case eRushType.Return:									UpdateFriendReturn();			break;
		case eRushType.EventReturn:								UpdateEventReturn();			break;
		case eRushType.EventWait:								UpdateEventWait();				break;
		}
	}
	
	//라이온킹 업데이트.
	public virtual void UpdateFriendLion () {
		switch(rushType) {
		case eRushType.Wait:									UpdateFriendWait();				break;
		// The lion uses the generic ToAttack and Attack steps.
		case eRushType.ToAttack:								UpdateFriendToAttack();			break;
		case eRushType.Attack:									UpdateFriendAttack();			break;
		case eRushType.Return:									UpdateFriendReturn();			break;
		case eRushType.EventReturn:								UpdateEventReturn();			break;
		case eRushType.EventWait:								UpdateEventWait();				break;
		}
	}
	
	//대기 및 쿨타임 
	public virtual void UpdateFriendWait() {
		if(model.animation.isPlaying == false) {
			model.animation["run"].speed = 1f;
			model.animation.CrossFade("run", 0.2f);
		}
		
		rushEffect.gameObject.SetActive(false);		
		
		AdjustPosition(rushReturnPos);
		
		GaugeInWait();
		
		// Cooldown advances only here, so time spent rushing or returning doesn't count toward the
		// next rush.
		pastTime += Time.deltaTime;
		if(pastTime >= coolTime) {
			pastTime = 0;
			
			rushType = eRushType.ToAttack;
			// Sets up the arc: face the chosen point and split the straight-line distance over the
			// arc's frames.
			rushFindPos = FindRandomPosition();
			
			transform.LookAt(rushFindPos);

			jumpPower = startJumpPower;			
			moveLength = (rushFindPos.transform.position - transform.position).magnitude;
			moveInc = moveLength / (((startJumpPower / jumpInc) * 2) + 1);
			
			// Hidden for the rush. GaugeInWait shows it again, snapping it to the current value,
			// once Wait resumes.
			gaugePanel.SetActive(false);
		}
	}
	
	public virtual void AdjustPosition(Vector3 dest) {
		// Nudges each axis on its own by a fixed 0.02 per frame toward dest, with a 0.05 dead zone
		// so it stops without jittering. An x gap of 1 closes in 48 frames whatever the frame
		// time, because (1 - 0.05) / 0.02 = 47.5.
		float dist = default(float);
		
		dist = dest.x - transform.position.x;
		if(dist > 0.05f) {
			transform.position = new Vector3(transform.position.x + 0.02f, transform.position.y, transform.position.z);
		} else if(dist < -0.05f) {
			transform.position = new Vector3(transform.position.x - 0.02f, transform.position.y, transform.position.z);
		}
		
		dist = dest.y - transform.position.y;
		if(dist > 0.05f) {
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		} else if(dist < -0.05f) {
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		}
		
		dist = dest.z - transform.position.z;
		if(dist > 0.05f) {
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.02f);
		} else if(dist < -0.05f) {
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.02f);
		}
	}
	
	//플레이어 위치에서 x축 값과 가장 가까운 지역 선택.
	public virtual Transform FindPlayerPosition() {
		// Falls back to the Player-tagged object if SetPlayer has not set one.
		if(player == null) {
			player = GameObject.FindGameObjectWithTag("Player");
		}
	    Transform findPos = null;
	    // The best distance starts at 10, so only points within 10 units of the player on x
	    // qualify, and null comes back when none do. On a tie the earlier point stays.
	    float dist = 10.0f;
		float value = 0f;
		
	    for(int i = 0; i < 5; i++) {
			value = Mathf.Abs(player.transform.position.x - rushPoints[i].position.x);
			if(dist > value) {
				dist = value;
				findPos = rushPoints[i];
			}
	    }
	    return findPos;
	}
	
	//포인트중 하나를 무작위로선택.
	public virtual Transform FindRandomPosition() {
		int index = default(int);
		
		// Range(0, 6) yields 0 to 5, and subtracting 1 gives -1 to 4. The clamp maps -1 to 0, so
		// point 0 is drawn 2 times in 6 and each other point 1 time in 6; the upper clamp never
		// triggers.
		index = UnityEngine.Random.Range(0, 6) - 1;		
		if(index < 0) index = 0;
		else if(index > 4) index = 4;
		
		return rushPoints[index];
	}
	
	//대상에게 점프
	public virtual void UpdateFriendToAttack() {	
		// 위치이동은 + 로 가야 점프시 아래 --> 위로 올라간다.
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		// Vertical speed drops by jumpInc each frame. With the defaults it runs 30, 28, … , -30
		// over 31 frames and sums to zero, so at a steady frame time the friend returns to its
		// starting height just as moveInc has covered the distance.
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		// The landing test assumes the arc began on the ground at y = 0.
		if(0 >= transform.position.y) {
			rushType = eRushType.Attack;
			
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			// A yaw of 180 turns local forward to world -z, the direction Attack runs and the
			// direction rushEndPos.z is checked against.
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			
			model.animation.CrossFadeQueued("run_attack" , 0.2f,  QueueMode.PlayNow);
			
			rushEffect.gameObject.SetActive(true);
			
			// Enlarges the trigger for the lion's charge; Attack and Return restore
			// sphereRadiusWait.
			sphere.radius = sphereRadiusAttack;
			
			soundManager.SendMessage("PlaySoundEffect", rushStartSound);
		}
	}
	
	//농부는 계속 교체해준다.
	public virtual void UpdateFriendFarmerToAttack() {	
		// 위치이동은 + 로 가야 점프시 아래 --> 위로 올라간다.
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		if(0 >= transform.position.y) {
			rushType = eRushType.Attack;
			
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			
			model.animation.CrossFadeQueued("run_attack" , 0.2f,  QueueMode.PlayNow);			
			
			rushEffect.gameObject.SetActive(true);
			
			// Landing refills the hit budget and clears any backdown flag left from the last rush.
			rushCount = rushMaxCount;
			isBack = false;
			
			soundManager.SendMessage("PlaySoundEffect", rushStartSound);
		}
	}
	
	//배관공 타겟조정
	public virtual void UpdateFriendPlumberToAttack() {	
		// 위치이동은 + 로 가야 점프시 아래 --> 위로 올라간다.
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		if(0 >= transform.position.y) {
			rushType = eRushType.Attack;
			
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			
			model.animation.CrossFadeQueued("run_attack" , 0.2f,  QueueMode.PlayNow);		
			rushEffect.gameObject.SetActive(true);
			
			rushCount = rushMaxCount;
			isCrash = false;
			// Range(0, 100) > 50 holds for 51 to 99, which is 49 of 100 values, so -10 comes up
			// slightly more often than +10.
			if(UnityEngine.Random.Range(0, 100) >50) moveSide = 10;
			else moveSide = -10;
			
			soundManager.SendMessage("PlaySoundEffect", rushStartSound);
		}
	}
	
	public virtual void UpdateFriendToAttackSpare() {	
		// 위치이동은 + 로 가야 점프시 아래 --> 위로 올라간다.
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		jumpPower -= jumpInc;

		transform.Translate(Vector3.forward * moveInc);

		if(0 >= transform.position.y) {
			rushType = eRushType.Attack;
			
			//적을검색.
			findEnemy = FindEnemy();

			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			if(findEnemy != null) {
				transform.LookAt(findEnemy.transform.position);
				model.animation.CrossFadeQueued("run_attack" , 0.2f,  QueueMode.PlayNow);		
			}
			rushEffect.gameObject.SetActive(true);
			
			rushCount = rushMaxCount;
			isBack = false;
		}
	}
	
	public virtual GameObject FindEnemy() {
		GameObject[] enemys = null;
		enemys = GameObject.FindGameObjectsWithTag("Enemy");
		
		for(int i = 0; i < enemys.Length; i++) {
			// Returns the first Enemy-tagged object, in FindGameObjectsWithTag order, that is at z
			// -15 or below, is not already findEnemy and is not out, or null if none qualify.
			// Skipping the current target makes repeated calls move on to another enemy.
			if(enemys[i].transform.position.z > -15)
				continue;
			if(enemys[i] != findEnemy && enemys[i] != null) {
				Enemy enemy = (Enemy)enemys[i].GetComponent(typeof(Enemy));
				if(enemy.isOut == false) 
					return enemys[i];
			}
		}
		
		return null;
	}
	
	public virtual void UpdateFriendAttack() {
		// After the yaw of 180 this moves toward world -z at rushSpeed units per second.
		transform.Translate(Vector3.forward * rushSpeed * Time.deltaTime);
		
		// Eases y back into the band -0.01 to 0.05 by 0.02 per frame instead of snapping it.
		if(0.05f < transform.position.y) {
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		} else if(-0.01f > transform.position.y) {
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		}
		
		// The rush ends once z passes rushEndPos.z. The return arc is set up and the trigger
		// shrinks back.
		if(transform.position.z < rushEndPos.z) {
			rushType = eRushType.Return;
			
			transform.LookAt(rushReturnPos);
			
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc = moveLength / (((startJumpPower / jumpInc) * 2) + 1);
			
			rushEffect.gameObject.SetActive(false);
			sphere.radius = sphereRadiusWait;
		}
	}
	
	//농부
	public virtual void UpdateFriendFarmerAttack() {
		transform.Translate(Vector3.forward * rushSpeed * Time.deltaTime);
		
		if(0.05f < transform.position.y) {
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		} else if(-0.01f > transform.position.y) {
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		}
		
		// The end check runs before the backdown check, so a hit that spends the last count sends
		// the farmer home instead of hopping back.
		if(transform.position.z < rushEndPos.z || rushCount <= 0) {
			rushType = eRushType.Return;
			
			transform.LookAt(rushReturnPos);
			
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc = moveLength / (((startJumpPower / jumpInc) * 2) + 1);
			
			rushEffect.gameObject.SetActive(false);
			
		} else {
			////농부는. 부딛히면 반대방향..
			if(isBack == true) {
				rushType = eRushType.Backdown;		
				
				//x도 랜덤으로...
				backdownPos = transform.position;
				// Shifts the landing spot 2 units on x. When the farmer is already at |x| of 4 or
				// more it shifts toward the centre; otherwise it goes left or right with equal
				// odds, since Range(0, 10) < 5 covers 0 to 4.
				if(backdownPos.x >= 4f)
					backdownPos.x = backdownPos.x - 2f;
				else if(backdownPos.x <= -4f)
					backdownPos.x = backdownPos.x + 2f;
				else {
					int random = UnityEngine.Random.Range(0, 10);
					if (random < 5)
						backdownPos.x = backdownPos.x - 2f;
					else 
						backdownPos.x = backdownPos.x + 2f;
				}
				
				//뒤로가기.
				backdownPos.z = backdownPos.z + 10f;
				
			    jumpPower = backJumpPower;
			    // The vector is stored as current minus target, but Translate applies it in local
			    // space and the farmer faces yaw 180, which flips x and z. A shift of -2 gives a
			    // local (2, 0, -10), which moves it along world (-2, 0, 10), toward backdownPos.
			    backdownDir = (transform.position - backdownPos);
				moveLength = backdownDir.magnitude;
				backdownDir.Normalize();
				// The distance is about 10.2 (the square root of 4 + 100), spread over 20 / 2 * 2
				// + 1 = 21 frames, so about 0.49 per frame.
				moveInc = moveLength / (((backJumpPower / jumpInc) * 2) + 1);
				
				model.animation.CrossFadeQueued("run", 0.2f,  QueueMode.PlayNow);			
				rushEffect.gameObject.SetActive(false);
			}
		}
	}
	
	//배관공
	public virtual void UpdateFriendPlumberAttack() {
		transform.Translate(Vector3.forward * rushSpeed * Time.deltaTime);
		// Sideways drift is added in world x after the forward move.
		transform.position = new Vector3(transform.position.x + moveSide * Time.deltaTime, transform.position.y, transform.position.z);
		
		if(0.05f < transform.position.y) {
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		} else if(-0.01f > transform.position.y) {
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		}
		
		// Each hit reverses the sideways direction; if moveSide is 0, a random one is picked.
		if(isCrash == true) {
			isCrash = false;
			if(moveSide == 0) {
				if(UnityEngine.Random.Range(0, 100) > 50) moveSide = -10;
				else moveSide = 10;
			} else {
				moveSide *= -1;
			}
		}
		
		// Beyond x ±5 the direction flips, so the plumber bounces between the lane edges.
		if(transform.position.x > 5 || transform.position.x < -5)
			moveSide *= -1;
		
		if(transform.position.z < rushEndPos.z || rushCount <= 0) {
			rushType = eRushType.Return;
			
			transform.LookAt(rushReturnPos);
			
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc = moveLength / (((startJumpPower / jumpInc) * 2) + 1);
			
			rushEffect.gameObject.SetActive(false);
		}
	}	
	
	public virtual void UpdateFriendAttackSpare() {	
		if(findEnemy != null) {
			transform.Translate(Vector3.forward * rushSpeed * Time.deltaTime);
			
			if(transform.position.x > 5 || transform.position.x < -5) {
				// At a lane edge this variant re-targets through FindEnemy, which skips the
				// current target.
				findEnemy = FindEnemy();
				if(findEnemy != null)
					transform.LookAt(findEnemy.transform.position);
			}
		} else {
			//공격도중 적이 없어졌고.. 아직 공격을 더 해야할때. 적을찾아 보거나. 달린다.
			if(findEnemy == null && isBack ==  false) {
				findEnemy = FindEnemy();
				if(findEnemy == null)
					model.animation.CrossFadeQueued("run" , 0.2f,  QueueMode.PlayNow);		
				else  {
					transform.LookAt(findEnemy.transform.position);
					model.animation.CrossFadeQueued("run_attack" , 0.2f,  QueueMode.PlayNow);				
				}
			}
		}
		
		if(rushCount <= 0) {
			rushType = eRushType.Return;

			transform.LookAt(rushReturnPos);
			
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc = moveLength / (((startJumpPower / jumpInc) * 2) + 1);
		} else {
			if(isBack == true) {
				rushType = eRushType.Backdown;	
			    
				jumpPower = backJumpPower;
				// This variant hops a fixed distance of 20 instead of one measured from a target
				// point.
				moveInc = 20f / (((backJumpPower / jumpInc) * 2) + 1);
			}
		}
		
	}
	
	public virtual void UpdateFriendReturn() {
		// The same arc as ToAttack, aimed at rushReturnPos. After a rush, pastTime is still 0, so
		// the cooldown counts from this landing.
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		if(0 >= transform.position.y) {
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			
			rushType = eRushType.Wait;

			model.animation.CrossFadeQueued("run", 0.2f,  QueueMode.PlayNow);
			rushEffect.gameObject.SetActive(false);
			
			sphere.radius = sphereRadiusWait;
		}
	}
	
	public virtual void UpdateFriendFarmerBackdown() {
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		jumpPower -= jumpInc;

		// Follows backdownDir from UpdateFriendFarmerAttack. Landing resumes Attack with isBack
		// cleared, so the next enemy contact counts again.
		transform.Translate(backdownDir * moveInc);
		
		if(0 >= transform.position.y) {
			rushType = eRushType.Attack;	
			isBack = false;
			
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			
			model.animation.CrossFadeQueued("run_attack" , 0.2f,  QueueMode.PlayNow);		
			rushEffect.gameObject.SetActive(true);
		}
	}
	
	public virtual void UpdateFriendBackdownSpare() {
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		jumpPower -= jumpInc;
		
		// Vector3.back is local, so this moves along world +z while the friend faces yaw 180.
		transform.Translate(Vector3.back * moveInc);
		
		if(0 >= transform.position.y) {
			rushType = eRushType.Attack;	
			isBack = false;
			
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			
			findEnemy = FindEnemy();
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			if(findEnemy != null) {
				transform.LookAt(findEnemy.transform.position);
				model.animation.CrossFadeQueued("run_attack" , 0.2f,  QueueMode.PlayNow);		
				rushEffect.gameObject.SetActive(true);
			}
		}
	}
	
	public virtual void GaugeInWait() {
		// When the panel is hidden, for example right after a rush, it is shown and snapped with
		// SetGaugeNow; otherwise SetGauge updates it. The fill is pastTime / coolTime, for example
		// 2.5 / 5 = 0.5.
		if(!gaugePanel.active) {
			gaugePanel.SetActive(true);
			
			if(pastTime > 0)
				gaugePanel.SendMessage("SetGaugeNow", pastTime / coolTime);
			else
				gaugePanel.SendMessage("SetGaugeNow", 0f);
		} else {
			if(pastTime > 0)
				gaugePanel.SendMessage("SetGauge", pastTime / coolTime);
			else
				gaugePanel.SendMessage("SetGaugeNow", 0f);
		}
	}
	
	public virtual void StartEvent() {
		// A waiting friend switches to EventWait in place; in any other state it first arcs home
		// through EventReturn. Both paths hide the effect and restore the waiting radius.
		if(rushType == eRushType.Wait) {
			rushType = eRushType.EventWait;
			
			rushEffect.gameObject.SetActive(false);
			
			sphere.radius = sphereRadiusWait;
		} else {
			rushType = eRushType.EventReturn;
			transform.LookAt(rushReturnPos);
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc = moveLength / (((startJumpPower / jumpInc) * 2) + 1);
			
			rushEffect.gameObject.SetActive(false);
			
			sphere.radius = sphereRadiusWait;
		}
	}
	
	public virtual void FinishEvent() {
		// Resumes Wait with whatever pastTime has built up during the event.
		rushType = eRushType.Wait;
	}
	
	public virtual void UpdateEventReturn() {
		transform.position = new Vector3(transform.position.x, transform.position.y + jumpPower * Time.deltaTime, transform.position.z);
		jumpPower -= jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		if(0 >= transform.position.y) {
			// Zeroes the cooldown on landing, so the gauge starts empty while the event runs.
			pastTime = 0;
			
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			
			rushType = eRushType.EventWait;
			
			model.animation.CrossFade("run");
		}
	}
	
	public virtual void UpdateEventWait() {
		if(!model.animation.isPlaying)
			model.animation.CrossFade("run", 0.2f);
		
		GaugeInWait();
		
		AdjustPosition(rushReturnPos);
		
		// Caps pastTime near coolTime - 0.5. With coolTime 5 the gauge stops at about 0.9, and
		// after FinishEvent the next rush starts about half a second later.
		if(pastTime < coolTime - 0.5f)
			pastTime += Time.deltaTime;
	}
	
	public virtual void AdjustParts(int level)
	{
		#region 파츠 장착 코드
		if(GameSceneInfo.FriendInfoTable == null) {Debug.LogError("Friend::AdjustParts - GameSceneInfo.FriendInfoTable is null"); return;}
		
		// Searches for the table entry whose type matches FriendType; -1 means none was found.
		int typeIndex = -1;
		for(int i = 0; i < GameSceneInfo.FriendInfoTable.Length; i++) {
			if(GameSceneInfo.FriendInfoTable[i].type == (int)FriendType) {
				typeIndex = i;
				break;
			}
		}
		if(typeIndex < 0) {Debug.LogError("Friend::AdjustParts - typeIndex is null"); return;}

		//어느 넘버에 파츠가 저장되어 있는지 확인** 난데... 현재레벨과 직전레벨의 배열 숫자가 같은지는 보장 못하니..
		int levelIndex = 0;
		// These locals shadow the levelIndex field. For each level the last matching equip entry
		// wins, and the index stays 0 if no entry has that level.
		int prevLevelIndex = 0;
		int eqInfoCount = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip.Length;
		for(int i = 0; i < eqInfoCount; i++) {
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].level == level) levelIndex = i;
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].level == level - 1) prevLevelIndex = i;
		}
		
		//레벨 1이면 그냥 다 장착하고, 그 이상이면 넘버비교해서 다른것만 수정해준다.(level 3의 1번째 무기랑 level4의 1번째 무기는 같은것이다..)
		if(level == 1)
			FriendAttachParts(this.gameObject, typeIndex, levelIndex);
		else
			AdjustPartsSub(typeIndex, levelIndex, prevLevelIndex);

		#endregion
	}

	public virtual void FriendAttachParts(GameObject friendObj, int typeIndex, int levelIndex)
	{
		// A negative model index means the slot is empty. Each of the five slots maps to one named
		// bone.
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

	public virtual void AdjustPartsSub(int typeIndex, int levelIndex, int prevLevelIndex)
	{
		// Compares each slot's model between the previous level and this one, so only changed
		// parts are replaced.
		int prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].head;
		int modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_head");
		
		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponLeft;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_hand_L");

		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponRight;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_hand_R");

		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armLeft;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_clavicle_L");

		prevModelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armRight;
		modelIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		AdjustPartsDeleteAndAttach(prevModelIndex, modelIndex, "Dummy_clavicle_R");
	}

	public virtual void AdjustPartsDeleteAndAttach(int prevModelIndex, int modelIndex, string bipName)
	{
		string prevPartFullname = null;
		string prevPartName = null;

		// A negative modelIndex leaves the slot as it is, including any part already attached
		// there.
		if (modelIndex >= 0) {
			if (prevModelIndex == -1) {
				FriendAttachPartsSub(this.gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);     
			} else if (modelIndex != prevModelIndex) {
				prevPartFullname = GameSceneInfo.FriendEquipModelTable[prevModelIndex].partName;
				// Uses the part name after the last '/' of the resource path. Both that name and
				// the "(Clone)" name that Instantiate gives copies are deleted.
				prevPartName = prevPartFullname.Substring(prevPartFullname.LastIndexOf("/") + 1);

				DeleteFriendPart(this.gameObject, prevPartName + "(Clone)");
				DeleteFriendPart(this.gameObject, prevPartName);
				
				FriendAttachPartsSub(this.gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
	
			} else if (modelIndex == prevModelIndex) {       
				prevPartFullname = GameSceneInfo.FriendEquipModelTable[modelIndex].partName;
				prevPartName = prevPartFullname.Substring(prevPartFullname.LastIndexOf("/") + 1);

				Transform prevTransform = null;
				prevTransform = searchChild(this.transform, prevPartName);

				Transform preTransform = null;
				preTransform = searchChild(this.transform, prevPartName + "(Clone)");

				// Even when the model is unchanged, the part is attached if neither name is found
				// under the friend.
				if(prevTransform == null && preTransform == null) {
					FriendAttachPartsSub(this.gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
				}
			}
		}
	}

	public virtual void DeleteFriendPart(GameObject parentModel, string prevModelName)
	{
		Transform findTransform = null;
		findTransform = searchChild(parentModel.transform, prevModelName);
		
		// Destroy takes effect at the end of the frame, so the old object still exists for the
		// rest of the current call.
		if(findTransform != null)
			Destroy(findTransform.gameObject);
	}

	public virtual void SetLayerRecursively(GameObject go, int newLayer)
	{
		go.layer = newLayer;
		
		// Recurses through every descendant and sets each to the same layer.
		foreach(Transform child in go.transform) {
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	public virtual void FriendAttachPartsSub(GameObject parentModel, string partName, string parentBipName)
	{
		GameObject resource = null;
		
		// Resources.Load takes a path relative to a Resources folder.
		resource = (GameObject)Instantiate((UnityEngine.Object)Resources.Load(partName) , new Vector3(0, 0, 0), Quaternion.identity);
		
		if(resource == null) {
			Debug.LogError("FriendAttachPartsSub:" + parentModel + "," + partName + "," + parentBipName);
			return;
		}
		
		//부모 트렌스폼 자식 종속.
		resource.transform.parent = searchChild(parentModel.transform, parentBipName);
		
		// Copies the bone's layer onto the part's root; in the lobby, every object in the part is
		// then moved to UILayer.
		resource.gameObject.layer = resource.transform.parent.gameObject.layer;
		
		if(isLobby == true) SetLayerRecursively(resource.gameObject, LayerMask.NameToLayer("UILayer"));

		// Resets the local transform so the part sits exactly on the bone: zero position, zero
		// rotation, unit scale.
		resource.transform.localPosition = new Vector3(0, 0, 0);
		resource.transform.localPosition = new Vector3(resource.transform.localPosition.x, 0, resource.transform.localPosition.z);
		resource.transform.localPosition = new Vector3(resource.transform.localPosition.x, resource.transform.localPosition.y, 0);
		
		resource.transform.localRotation = Quaternion.Euler(0, 0, 0);
		resource.transform.localRotation = Quaternion.Euler(resource.transform.localRotation.x, 0, resource.transform.localRotation.z);
		resource.transform.localRotation = Quaternion.Euler(resource.transform.localRotation.x, resource.transform.localRotation.y, 0);
		
		resource.transform.localScale = new Vector3(1, 1, 1);
		resource.transform.localScale = new Vector3(resource.transform.localScale.x, 1, 1);
		resource.transform.localScale = new Vector3(resource.transform.localScale.x, resource.transform.localScale.y, 1);
	}

	public virtual Transform searchChild(Transform childTrans, string compareName)
	{
		int count = default(int);
		Transform tempTrans = null;
		Transform finedTransform = null;
		
		count = 0;
		// Checks each child's name and searches that child's subtree before moving on to the next
		// sibling, returning the first match or null. The starting transform itself is never
		// compared.
		while(childTrans.GetChildCount() > count) {
			tempTrans = childTrans.GetChild(count);
			
			if(tempTrans.name.Equals(compareName)) {
				finedTransform = tempTrans;
				break;
			} else {
				if(tempTrans.GetChildCount() > 0) {
					tempTrans = searchChild(tempTrans, compareName);
					if(tempTrans != null) {
						finedTransform = tempTrans;
						break;
					}
				}
			}
			count++;
		}
		
		return finedTransform;
	}
}

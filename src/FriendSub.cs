/*
 * Drives a companion character that fights or gathers beside the player, with per-frame behaviour
 * chosen by FriendType and a subType state machine. Wizard and Monkey wait at a home position
 * while a gauge fills, jump in an arc to a spot beside the player, strafe and shoot, get knocked
 * away by collisions, then jump home. Toto stays put and, each cooldown, messages every
 * Coin-tagged object to come to it. pastTime is shared by the cooldown, the gauge and the
 * knock-out timer, and jumpPower/moveInc are shared by the three jump states. SetScriptData resets
 * coolTime to defCoolTime, so it must run before SetPlayer or the player-based cooldown reductions
 * are lost. AdjustParts attaches equipment models to named dummy bones by level.
 */
using UnityEngine;

public class FriendSub : MonoBehaviour {
	/// <summary>
	/// Picks which update routine Update runs and, in Awake, the starting subType.
	/// </summary>
	public eFriendType	FriendType = eFriendType.None;
	/// <summary>
	/// Together with tableIndex, selects the FriendInfoTable row and level entry that SetScriptData
	/// reads; AdjustParts uses its own local of the same name and leaves this field untouched.
	/// </summary>
	public int levelIndex = 0;
	public int tableIndex = 0;
	
	/// <summary>
	/// One timer reused by several states: the cooldown in Wait, Gather and the event waits, and
	/// the time since a hit in Damage; state changes reset it to 0.
	/// </summary>
	public float pastTime = 0;
	
	public Transform	spawnPoint = null;
	public Transform	model = null;
	public GameObject	player = null;
	
	/// <summary>
	/// Landing point beside the player, fixed when the jump starts; subReturnPos is the home spot
	/// captured in Start.
	/// </summary>
	public Vector3    subFindPos;
	public Vector3    subReturnPos;
	
	public GameObject FriendBulletObj = null;
	
	/// <summary>
	/// Jump model: each frame the friend rises jumpPower*deltaTime and jumpPower drops by jumpInc.
	/// With 30 and 2 it runs 30, 28 … -30, i.e. 31 frames whose sum is 0, so it lands back at its
	/// start height; moveInc spreads the horizontal distance over those 31 frames.
	/// </summary>
	public float startJumpPower = 30.0f;
	public float jumpInc = 2.0f;
	public float jumpPower = 0.0f;
	public float moveLength = 0.0f;
	public float moveInc = 0.0f;
	public float moveSpeed = 4.0f;
	
	/// <summary>
	/// Shot timer for the attack states, reset to 0 on landing beside the player.
	/// </summary>
	public float subNowTime = 0;
	
	/// <summary>
	/// Knock-away velocity rolled once in Awake; every hit reuses it, copying it into outVecInc,
	/// which UpdateDamage then bends each frame.
	/// </summary>
	public Vector3 outVec = Vector3.zero;
	
	public Vector3 outVecInc = Vector3.zero;
	
	/// <summary>
	/// Side of the player to land on, from the home x in Start.
	/// </summary>
	public bool isLeft = true;
	
	public Vector3 destPos = Vector3.zero;
	public float offsetSide = 1.0f;
	public float offsetBack = 1.0f;
	
	/// <summary>
	/// Strafe direction in UpdateAttack3; true adds +x, so leftMax is the positive bound and
	/// rightMax the negative one.
	/// </summary>
	public bool isMoveLeft = true;
	public float leftMax = 4.0f;
	public float rightMax = -4.0f;
	
	/// <summary>
	/// Distance strafed since the last direction flip, compared against changeLength, a random 3 to
	/// 7 units.
	/// </summary>
	public float nowChangeLength = 0;
	public float changeLength = 0;
	
	public GameObject gaugePanel = null;
	
	/// <summary>
	/// Current behaviour state; Awake only overrides it for the three known friend types.
	/// </summary>
	public eSubType	subType = eSubType.Wait;
	/// <summary>
	/// Effective cooldown after SetPlayer's reductions; defCoolTime is the base value from the
	/// inspector or script data.
	/// </summary>
	public float coolTime = 3.0f;
	public float defCoolTime = 3.0f;
	public float actionTime = 3.0f;
	public float magicDelay = 1.0f;
	public int magicDamage = 5;
	public float outTime = 10.0f;
	
	/// <summary>
	/// Cast to int when sent to a bullet, so 10.7 becomes 10; shotScale is applied only to Monkey
	/// bullets.
	/// </summary>
	public float shotDamage = 10.0f;
	public float shotScale = 1.0f;
	
	/// <summary>
	/// Shown each time Toto gathers, if assigned.
	/// </summary>
	public Transform gatherEffect = null;
	
	/// <summary>
	/// Display mode: skips the sound lookup and game setup and only plays random idle animations.
	/// </summary>
	public bool isLobby = false;
	public string[] idleName = null;
	
	public GameObject soundManager = null;
	public AudioClip shotSound=null;
	public AudioClip magnetSound=null;
	
	public virtual void Awake(){
		
		if(spawnPoint == null || model == null)
			Debug.LogError("FriendShot::Awake() spawnPoint, model is null!");
		
		if(!isLobby){
			soundManager = GameObject.Find("SoundManager");
			if(soundManager == null)
				Debug.LogError("FriendSub::Awake() soundManager is NULL!");
		}

		// Counts the animation states whose name contains "idle" so the array can be sized
		// exactly, then a second pass fills it in the same enumeration order.
		int i = 0; 
		foreach (AnimationState state in model.animation) {   
			if(state.name.Contains("idle")){
				i++;
			}
		}
		
		idleName = new string[i];
		
		i = 0;
		foreach (AnimationState state in model.animation) {   
			if(state.name.Contains("idle")){
				idleName[i] = state.name;
				i++;
			}
		}
		
		// Lobby display hides the gauge; in play it starts visible.
		if(isLobby == true)
			gaugePanel.SetActive(false);
		else
			gaugePanel.SetActive(true);
		
		// Toto starts gathering at once; Wizard and Monkey start waiting at home.
		switch(FriendType){
			case eFriendType.SubToto:
				subType = eSubType.Gather;
				break;
			case eFriendType.SubWizard:
			case eFriendType.SubMonkey:
				subType = eSubType.Wait;
				break;
		}
		
		// x in [-4,4], y in [25,30], z in [-25,-20], in local space because UpdateDamage moves
		// with Translate.
		outVec.x = Random.Range(-4.0f,	4.0f);
		outVec.y = Random.Range(25.0f,	30.0f);
		outVec.z = Random.Range(-25.0f,-20.0f);
	}
	
	// Use this for initialization
	public virtual void Start () {
		if(!isLobby){
			pastTime = 0;
		
			// Home is wherever the object stands when Start runs; Return, EventReturn and the wait
			// states steer back to it.
			subReturnPos = this.transform.position;
		
			// Example: home x = -2 gives isLeft false, so the landing point is player.x -
			// offsetSide; x = 0 counts as that side too.
			if(this.transform.position.x <= 0)
				isLeft = false;
			else
				isLeft = true;
		
			// Wizard and Monkey begin 0.5 s short of the cooldown, so their first jump comes about
			// half a second into play; Toto starts from 0.
			if(FriendType == eFriendType.SubWizard || FriendType == eFriendType.SubMonkey){
				pastTime = coolTime - 0.5f;
				gaugePanel.SendMessage("SetGauge", pastTime/coolTime);
			} else {
				gaugePanel.SendMessage("SetGauge", pastTime/coolTime);
			}
		
			// The int overload returns 0 to 99, so values 51 to 99 (49 of 100) start the strafe
			// toward +x.
			if(Random.Range(0, 100) > 50)
				isMoveLeft = true;
			else
				isMoveLeft = false;
		
			changeLength = Random.Range(3.0f, 7.0f);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(isLobby == true) {
			UpdateFriendLobby();
		} else {
			// Pause is a bit in a flag set; while set, game friends freeze, but the lobby branch
			// above still animates.
			if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE)
				return;
				
			switch(FriendType){
				case eFriendType.SubWizard:
					UpdateWizard();
					break;
				case eFriendType.SubMonkey:
					UpdateMonkey();
					break;
				case eFriendType.SubToto:
					UpdateToto();
					break;
			}
		}	
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		// Collisions are ignored while the rush flag is set.
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_RUSH) == GameSceneInfo.GST_RUSH)
			return;
		
		// Enemy and Obstacle hits both restart pastTime as the knock-out timer and reload the
		// knock velocity. For Toto, UpdateToto handles Damage like any state other than EventWait,
		// so a hit only restarts the gather cooldown.
		if(other.tag == "Enemy") {
			subType = eSubType.Damage;
			pastTime = 0;
			outVecInc = outVec;
		} else if(other.tag == "Obstacle") {
			subType = eSubType.Damage;
			pastTime = 0;
			outVecInc = outVec;
		}
	}
	
	public virtual void SetPlayer(GameObject playerObj){
		if (playerObj == null) {
			Debug.LogError("SetPlayer() - playerObj is null.");
			return;
		}
		
		player = playerObj;
		// Starts from the base each call, so repeated calls do not stack reductions.
		coolTime = defCoolTime;
		
		// The ability value is treated as a percentage: base 3 with ability 20 gives 3 - 3*20*0.01
		// = 2.4, and the passive halves that to 1.2.
		if (GameSceneInfo.PlayerType == ePlayerType.Princess)
			coolTime -= defCoolTime * GameSceneInfo.PlayerSpecialAbility *0.01f;
		
		if (GameSceneInfo.passiveDecCoolTime == true)
			coolTime *= 0.5f;
	}
	
    public virtual void UpdateFriendLobby() { 
		// A new random idle clip is started only once nothing is playing.
		if (!model.animation.isPlaying) { 
			int iIdleNamMax = idleName.Length - 1;
			int randomIdleIndex = Random.Range(0, iIdleNamMax);
			model.animation.CrossFadeQueued(idleName[randomIdleIndex], 0.2f, QueueMode.PlayNow);
		}
	}
	
	/// <summary>
	/// Reads optional numeric parameters from the row for this friend and level; missing keys keep
	/// the current values, and Convert.ToSingle throws on text it cannot parse.
	/// </summary>
	public virtual void SetScriptData(){
		if (GameSceneInfo.FriendInfoTable[tableIndex] == null) {
			Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex] is null");
			return;
		}
        else if (GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex] == null) {
			Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex] is null");
			return;
		}

		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("cool_time")){
			defCoolTime = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["cool_time"]);
			// Overwrites any reduction SetPlayer applied, so SetPlayer must be called after this.
			coolTime = defCoolTime;
		}
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("action_time"))
			actionTime = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["action_time"]);
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("out_time"))
			outTime = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["out_time"]);
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("magic_delay"))
			magicDelay = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["magic_delay"]);
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("move_speed"))
			moveSpeed = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["move_speed"]);
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("shot_damage"))
			shotDamage = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["shot_damage"]);
		
		if(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("shot_scale"))
			shotScale = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["shot_scale"]);
	}
 
	/// <summary>
	/// Attack runs UpdateAttack3, the random strafe, rather than UpdateAttack, which follows the
	/// player.
	/// </summary>
	public virtual void UpdateWizard(){
		switch(subType){
			case eSubType.Wait:			UpdateWait();		break;
			case eSubType.ToPlayer:		UpdateToPlayer();	break;
			case eSubType.Attack:		UpdateAttack3();	break;
			case eSubType.Return:		UpdateReturn();		break;
			case eSubType.Damage:		UpdateDamage();		break;
			case eSubType.EventReturn:	UpdateEventReturn();break;
			case eSubType.EventWait:	UpdateEventWait();	break;
		}
	}
	
	/// <summary>
	/// Same state table as the wizard; the two differ only in how UpdateAttack3 sets up their
	/// bullets.
	/// </summary>
	public virtual void UpdateMonkey(){
		switch(subType){
			case eSubType.Wait:			UpdateWait();		break;
			case eSubType.ToPlayer:		UpdateToPlayer();	break;
			case eSubType.Attack:		UpdateAttack3();	break;
			case eSubType.Return:		UpdateReturn();		break;
			case eSubType.Damage:		UpdateDamage();		break;
			case eSubType.EventReturn:	UpdateEventReturn();break;
			case eSubType.EventWait:	UpdateEventWait();	break;
		}
	}
	
	/// <summary>
	/// Toto has only two modes; every state except EventWait runs the gather loop.
	/// </summary>
	public virtual void UpdateToto(){
		if(subType == eSubType.EventWait){
			UpdateTotoEventWait();
		} else {
			UpdateTotoGather();
		}
	}

	public virtual void UpdateWait(){
		if(!model.animation.isPlaying) {
			model.animation.CrossFade("run", 0.2f);
		}
		
		// Keeps drifting back toward home while the gauge fills.
		AdjustPosition(subReturnPos);
		
		GaugeInWait();
		
		pastTime += Time.deltaTime;
		
		if(pastTime >= coolTime) {
			pastTime = 0;
			subType = eSubType.ToPlayer;
			
			
			// In the tutorial the player is found by tag at launch instead of using the reference
			// passed to SetPlayer.
			if(MyInfo.gUserInfo.mTutorial)
				player = GameObject.FindGameObjectWithTag("Player");
			
			
			subFindPos = player.transform.position;
		
			// The landing spot is offsetBack along z and offsetSide toward this friend's side of
			// the player.
			subFindPos.z += offsetBack;
		
			if(isLeft == true)
				subFindPos.x += offsetSide;
			else
				subFindPos.x -= offsetSide;
		
			// Facing the target lets the jump states move with Translate(forward).
			this.transform.LookAt(subFindPos);
		
			jumpPower = startJumpPower;
			
			moveLength = (subFindPos - this.transform.position).magnitude;
			// Example: distance 12.4 with the defaults gives 12.4 / (15*2 + 1) = 0.4 per frame,
			// covering the distance in the 31 frames the arc lasts.
			moveInc = moveLength/((startJumpPower/jumpInc) * 2 + 1);
			
			// Hidden while away; GaugeInWait shows it again on return.
			gaugePanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Steps each axis 0.02 per frame toward dest, not scaled by deltaTime, with a 0.05 dead zone
	/// so it settles without jitter. Example: 1 unit off on x takes about 48 frames to come within
	/// 0.05.
	/// </summary>
	public virtual void AdjustPosition(Vector3 dest){
		float distance = 0.0f;
		
		distance = dest.x - this.transform.position.x;
		
		if(distance >  0.05f) {
			this.transform.position = this.transform.position + new Vector3(0.02f, 0, 0);
		} 
		else if (distance < -0.05f) {
			this.transform.position = this.transform.position + new Vector3(-0.02f, 0, 0);
		}
		
		distance = dest.y - this.transform.position.y;
		
		if(distance >  0.05f) {
			this.transform.position = this.transform.position + new Vector3(0, 0.02f, 0);
		} 
		else if (distance < -0.05f) {
			this.transform.position = this.transform.position + new Vector3(0, -0.02f, 0);
		}
		
		distance = dest.z - this.transform.position.z;
		
		if(distance >  0.05f) {
			this.transform.position = this.transform.position + new Vector3(0, 0, 0.02f);
		} 
		else if (distance < -0.05f) {
			this.transform.position = this.transform.position + new Vector3(0, 0, -0.02f);
		}
	}
	
	/// <summary>
	/// First half of a sortie: the arc toward subFindPos; landing snaps y to exactly 0, turns the
	/// friend to yaw 180 and starts Attack with the shot timer at 0.
	/// </summary>
	public virtual void UpdateToPlayer(){
		this.transform.position = this.transform.position
																 + new Vector3(0, jumpPower * Time.deltaTime, 0);
		jumpPower -= jumpInc;
		
		this.transform.Translate(Vector3.forward * moveInc);
			
		if(this.transform.position.y <= 0) {
			this.transform.position = this.transform.position
															 		 + new Vector3(0, 0 - this.transform.position.y, 0);

			this.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
			subType = eSubType.Attack;
			subNowTime = 0;
		}
	}
	
	/// <summary>
	/// Tracks the player's x plus the side offset at moveSpeed, with a 0.3 dead zone, and fires
	/// every magicDelay.
	/// </summary>
	public virtual void UpdateAttack(){
		if(!model.animation.IsPlaying("run_attack"))
			model.animation.CrossFadeQueued("run", 0.2f);
		
		destPos = player.transform.position;
		
		if(isLeft == true)
			destPos.x += offsetSide;
		else
			destPos.x -= offsetSide;
		
		float distance = destPos.x - this.transform.position.x;
		
		if(distance >  0.3f) {
			this.transform.position = this.transform.position + new Vector3(moveSpeed * Time.deltaTime, 0, 0);
		} 
		if (distance < -0.3f) {
			this.transform.position = this.transform.position + new Vector3(-moveSpeed * Time.deltaTime, 0, 0);
		}
		
		// Keeps height within roughly [-0.01, 0.05] after landing.
		if(this.transform.position.y > 0.05f) {
			this.transform.position = this.transform.position + new Vector3(0, -0.02f, 0);
		} else if (this.transform.position.y < -0.01f){
			this.transform.position = this.transform.position + new Vector3(0, 0.02f, 0);
		}
		
		if(subNowTime >= magicDelay){
			model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);
			
			Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.identity);
			
			// Subtracting instead of zeroing keeps the leftover time, so shots average one per
			// magicDelay even at uneven frame rates.
			subNowTime -= magicDelay;
			
			soundManager.SendMessage("PlaySoundEffect", shotSound);
		}
		
		subNowTime += Time.deltaTime;
	}
	
	/// <summary>
	/// Within this class, Attack is left through OnTriggerEnter (hit) or StartEvent.
	/// </summary>
	public virtual void UpdateAttack3(){
		if(!model.animation.IsPlaying("run_attack"))
			model.animation.CrossFadeQueued("run", 0.2f);
		
		// Past either bound the direction is forced back toward the middle, before the random flip
		// below can also apply.
		if(this.transform.position.x > leftMax)
			isMoveLeft = false;
		
		if(this.transform.position.x < rightMax)
			isMoveLeft = true;
		
		if(isMoveLeft == true){
			this.transform.position = this.transform.position + new Vector3(moveSpeed * Time.deltaTime, 0, 0);
		} else {
			this.transform.position = this.transform.position + new Vector3(-moveSpeed * Time.deltaTime, 0, 0);
		}
		
		// Example: moveSpeed 4 and changeLength 5 flip direction after about 1.25 s; each flip
		// draws a new length.
		nowChangeLength += moveSpeed * Time.deltaTime;
		if(nowChangeLength > changeLength){
			isMoveLeft = !isMoveLeft;
			changeLength = Random.Range(3.0f, 7.0f);
			nowChangeLength = 0;
		}
		
		if(this.transform.position.y > 0.05f) {
			this.transform.position = this.transform.position + new Vector3(0, -0.02f, 0);
		} else if (this.transform.position.y < -0.01f){
			this.transform.position = this.transform.position + new Vector3(0, 0.02f, 0);
		}
		
		if(subNowTime >= magicDelay){
			subNowTime -= magicDelay;
			model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);
			GameObject bullet = (GameObject)Instantiate(FriendBulletObj, spawnPoint.transform.position, Quaternion.identity);
			// Monkey bullets are also scaled by shotScale; both types receive the damage as an int
			// through SendMessage.
			if(FriendType == eFriendType.SubMonkey){
				bullet.transform.localScale = new Vector3(shotScale, shotScale, shotScale);
				bullet.SendMessage("SetDamage", (int)shotDamage);
			} else if(FriendType == eFriendType.SubWizard) {
				bullet.SendMessage("SetDamage", (int)shotDamage);
			}
			
			soundManager.SendMessage("PlaySoundEffect", shotSound);
		}
		
		subNowTime += Time.deltaTime;
	}
	
	/// <summary>
	/// Same arc as UpdateToPlayer, aimed at home; on landing pastTime is zeroed, so the gauge
	/// refills from empty in Wait.
	/// </summary>
	public virtual void UpdateReturn(){
		this.transform.position = this.transform.position
																 + new Vector3(0, jumpPower * Time.deltaTime, 0);
		jumpPower -= jumpInc;
		
		this.transform.Translate(Vector3.forward * moveInc);
			
		if(this.transform.position.y <= 0) {
			
			pastTime = 0;
			this.transform.position = this.transform.position
															 		 + new Vector3(0, 0 - this.transform.position.y, 0);
			
			this.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
	
			subType = eSubType.Wait;
			model.animation.CrossFadeQueued("run", 0.2f, QueueMode.PlayNow);
		}
	}
	
	public virtual void UpdateDamage(){
		// Flies along outVecInc in local space until height 25, with y growing and z shrinking by
		// 0.2 each frame, so the path curves upward and back.
		if(this.transform.position.y < 25) {
			this.transform.Translate(outVecInc * Time.deltaTime);
		
			outVecInc.y += 0.2f;
			outVecInc.z -= 0.2f;
		}
		
		pastTime += Time.deltaTime;
		// outTime counts from the hit; afterwards the return arc starts from wherever the friend
		// has ended up.
		if(pastTime > outTime){
			subType = eSubType.Return;
			this.transform.LookAt(subReturnPos);
		
			jumpPower = startJumpPower;
			
			moveLength = (subReturnPos - this.transform.position).magnitude;
			moveInc = moveLength/((startJumpPower/jumpInc) * 2 + 1);
		}
	}
	
	/// <summary>
	/// Every coolTime seconds, messages every object tagged Coin with this friend as the target,
	/// plays the attack clip, shows the effect and plays the magnet sound.
	/// </summary>
	public virtual void UpdateTotoGather(){
		if(!model.animation.isPlaying) {
			model.animation.CrossFade("run", 0.2f);
		}
		
		GaugeInWaitToto();
		
		pastTime += Time.deltaTime;
		
		if(pastTime > coolTime) {
			pastTime = 0;
			GameObject[] coins = null;
			coins = GameObject.FindGameObjectsWithTag("Coin");
			
			foreach(GameObject coin in coins){
				coin.SendMessage("GetToFriend", this.gameObject);
			}
		
			
			model.animation.CrossFadeQueued("run_attack", 0.2f, QueueMode.PlayNow);
			if(gatherEffect != null)
				gatherEffect.gameObject.SetActive(true);
			
			soundManager.SendMessage("PlaySoundEffect", magnetSound);
		}
	}
	
	/// <summary>
	/// Re-enables the gauge if a sortie hid it; either way it shows pastTime/coolTime, or 0 when
	/// pastTime is 0 or negative.
	/// </summary>
	public virtual void GaugeInWait(){
		if(gaugePanel.active == false){
			gaugePanel.SetActive(true);
			
			if(pastTime <= 0)
				gaugePanel.SendMessage("SetGauge", 0.0f);
			else
				gaugePanel.SendMessage("SetGauge", pastTime/coolTime);
		} else {
			if(pastTime <= 0)
				gaugePanel.SendMessage("SetGauge", 0.0f);
			else
				gaugePanel.SendMessage("SetGauge", pastTime/coolTime);
		}
	}
	
	/// <summary>
	/// Toto never hides its gauge, so only the fill is updated.
	/// </summary>
	public virtual void GaugeInWaitToto(){
		if(pastTime <= 0)
			gaugePanel.SendMessage("SetGauge", 0.0f);
		else
			gaugePanel.SendMessage("SetGauge", pastTime/coolTime);
	}
	
	/// <summary>
	/// Wizard or Monkey already waiting at home simply hold; one that is away starts an arc home
	/// from its current position. Toto just stops gathering.
	/// </summary>
	public virtual void StartEvent(){
		if(FriendType == eFriendType.SubWizard || FriendType == eFriendType.SubMonkey){
			if(subType == eSubType.Wait) {
				subType = eSubType.EventWait;
			} else {
				subType = eSubType.EventReturn;
				this.transform.LookAt(subReturnPos);
		
				jumpPower = startJumpPower;
				
				moveLength = (subReturnPos - this.transform.position).magnitude;
				moveInc = moveLength/((startJumpPower/jumpInc) * 2 + 1);
			}
		} else {
			subType = eSubType.EventWait;
		}
	}
	
	/// <summary>
	/// pastTime is kept, so a friend that waited out the event resumes close to its next action.
	/// </summary>
	public virtual void FinishEvent(){
		if(FriendType == eFriendType.SubWizard || FriendType == eFriendType.SubMonkey){
			subType = eSubType.Wait;
		} else {
			subType = eSubType.Gather;
		}
	}
	
	/// <summary>
	/// Like UpdateReturn, but lands into EventWait instead of Wait.
	/// </summary>
	public virtual void UpdateEventReturn(){
		this.transform.position = this.transform.position
																 + new Vector3(0, jumpPower * Time.deltaTime, 0);
		jumpPower -= jumpInc;
		
		this.transform.Translate(Vector3.forward * moveInc);
			
		if(this.transform.position.y <= 0) {
			
			pastTime = 0;
			this.transform.position = this.transform.position
															 		 + new Vector3(0, 0 - this.transform.position.y, 0);
			
			this.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
	
			subType = eSubType.EventWait;
			
			model.animation.CrossFade("run");
		}
	}
	
	/// <summary>
	/// The gauge fills but pastTime stops once it reaches coolTime - 0.5, so nothing fires during
	/// the event. Example: coolTime 3 stops near 2.5, so after FinishEvent about 0.5 s remain
	/// before the jump.
	/// </summary>
	public virtual void UpdateEventWait(){
		if(!model.animation.isPlaying) {
			model.animation.CrossFade("run", 0.2f);
		}
		
		GaugeInWait();
		
		AdjustPosition(subReturnPos);
		
		if(pastTime < coolTime - 0.5f){
			pastTime += Time.deltaTime;
		}
	}
	
	public virtual void UpdateTotoEventWait(){
		if(!model.animation.isPlaying) {
			model.animation.CrossFade("run", 0.2f);
		}
		
		GaugeInWaitToto();
		
		if(pastTime < coolTime - 0.5f){
			pastTime += Time.deltaTime;
		}
	}
	
	//¼³Á¤¿¡¼­ÀÇ ÆÄÃ÷ º¯°æ
	public virtual void AdjustParts(int level){
		// Finds the table row whose type equals FriendType, then the equip entries for this level
		// and the one before; if either level is not found its index stays 0. Level 1 attaches
		// every slot, and higher levels change only the slots that differ from the previous level.
		if(GameSceneInfo.FriendInfoTable == null){
			Debug.LogError("Friend::AdjustParts - GameSceneInfo.FriendInfoTable is null");
			return;
		}
		
		int typeIndex = -1;
		for(int i = 0 ; i < GameSceneInfo.FriendInfoTable.Length ; i ++){
			if(GameSceneInfo.FriendInfoTable[i].type == (int)FriendType){
				typeIndex = i;
				break;
			}
		}
		
		if(typeIndex < 0){
			Debug.LogError("Friend::AdjustParts - typeIndex is null");
			return;
		}
		
		int levelIndex = 0;
		int prevLevelIndex = 0;
		int friendEquipMax = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip.Length;
		for(int i = 0 ; i < friendEquipMax ; i ++){
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].level == level)
				levelIndex = i;
			if(GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].level == level - 1)
				prevLevelIndex = i;
		}
		
		if(level == 1) {
			FriendAttachParts(this.gameObject, typeIndex, levelIndex);
		} else {
			AdjustPartsSub(typeIndex, levelIndex, prevLevelIndex);
		}	
	}
	
	/// <summary>
	/// A negative model index means the slot is empty; otherwise the model resource is attached
	/// under its dummy bone.
	/// </summary>
	public virtual void FriendAttachParts(GameObject friendObj, int typeIndex, int levelIndex){
		int index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		if(index >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[index].partName, "Dummy_head");
		
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		if(index >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[index].partName, "Dummy_hand_L");
		
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		if(index >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[index].partName, "Dummy_hand_R");
		
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		if(index >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[index].partName, "Dummy_clavicle_L");
		
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		if(index >= 0)
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[index].partName, "Dummy_clavicle_R");
	}
	
	/// <summary>
	/// Compares each of the five slots between the previous and new level entries.
	/// </summary>
	public virtual void AdjustPartsSub(int typeIndex, int levelIndex, int prevLevelIndex){
		int prevIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].head;
		int index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		AdjustPartsDeleteAndAttach(prevIndex, index, "Dummy_head");
		
		prevIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponLeft;
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		AdjustPartsDeleteAndAttach(prevIndex, index, "Dummy_hand_L");
		
		prevIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponRight;
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		AdjustPartsDeleteAndAttach(prevIndex, index, "Dummy_hand_R");
		

		
		prevIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armLeft;
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		AdjustPartsDeleteAndAttach(prevIndex, index, "Dummy_clavicle_L");
		
		prevIndex = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armRight;
		index = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		AdjustPartsDeleteAndAttach(prevIndex, index, "Dummy_clavicle_R");
	}
	
	/// <summary>
	/// Cases: new index negative does nothing, so any old part stays; previous -1 attaches the new
	/// part; different indices delete the old part and attach the new; equal indices re-attach only
	/// if the part is missing.
	/// </summary>
	public virtual void AdjustPartsDeleteAndAttach(int prevModelIndex, int modelIndex, string bipName){
		string newPrevModelName = null;
		string prevModelName = null;
		if(modelIndex >= 0){
			if(prevModelIndex == -1) {
				//new ¸ðµ¨¸¸ Ãß°¡ÇÑ´Ù.
				FriendAttachPartsSub(this.gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
			} else {
				//³»ºÎ°ª ºñ±³ÇÏ¿© ¼­·Î ´Ù¸¦ °æ¿ì ±âÁ¸ ¸ðµ¨Á¦°ÅÈÄ, »õ·Î¿î ¸ðµ¨ Ãß°¡
				if(modelIndex != prevModelIndex){
					newPrevModelName = GameSceneInfo.FriendEquipModelTable[prevModelIndex].partName;
					// The last path segment is the object name: a resource path "a/b/c" gives "c",
					// and Instantiate names the copy "c(Clone)".
					prevModelName = newPrevModelName.Substring(newPrevModelName.LastIndexOf("/")+1);
					//(Clone)ÀÌ ÃÖ»óÀ§ ºÎ¸ð°¡ ¾Æ´Ò¼öµµ ÀÖÀ¸¹Ç·Î µÎ²Ç ´Ù »èÁ¦½ÃÅ²´Ù.
					DeleteFriendPart(this.gameObject, prevModelName + "(Clone)");
					DeleteFriendPart(this.gameObject, prevModelName);
					
					FriendAttachPartsSub(this.gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
				} else if(modelIndex == prevModelIndex) {
					newPrevModelName = GameSceneInfo.FriendEquipModelTable[modelIndex].partName;
					prevModelName = newPrevModelName.Substring(newPrevModelName.LastIndexOf("/")+1);
					
					//³»ºÎ°ª ºñ±³
					Transform tr1 = null;
					// Searching for both the plain and "(Clone)" names detects a part that is
					// already attached under either name.
					tr1 = searchChild(this.transform, prevModelName);
					Transform tr2 = null;
					tr2 = searchChild(this.transform, prevModelName + "(Clone)");
					
					if(tr1 == null && tr2 == null)
						FriendAttachPartsSub(this.gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
				}
			}
		} 
	}
	
	/// <summary>
	/// Removes the first depth-first match under parentModel, if any; Destroy takes effect at the
	/// end of the frame.
	/// </summary>
	public virtual void DeleteFriendPart(GameObject parentModel, string prevModelName){
		Transform trans = null;
		trans = searchChild(parentModel.transform, prevModelName);
		if(trans != null){
			Destroy(trans.gameObject);
		}
	}
	
	/// <summary>
	/// Sets the layer on go and, depth first, on every descendant.
	/// </summary>
	public virtual void SetLayerRecursively(GameObject go, int newLayer)
   {
	   go.layer = newLayer;
	
	   foreach(Transform a in go.transform) {
           SetLayerRecursively(a.gameObject, newLayer);
       }
   }
	
	/// <summary>
	/// Loads partName from Resources, parents it under the named dummy bone and resets its local
	/// transform so it sits at the bone's origin.
	/// </summary>
	public virtual void FriendAttachPartsSub(GameObject parentModel, string partName, string parentBipName){
		//³»ºÎ°ª
		GameObject newModel = null;
		Transform parentTrans = null;
		Transform trans = null;
		
		bool isLobbyCopy = isLobby;
		
		//Attach
		newModel = (GameObject)Instantiate(Resources.Load(partName), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
		if(newModel == null){
			Debug.LogError("FriendAttachPartsSub:" + parentModel.ToString() + "," + partName + "," + parentBipName);
			return;
		}
		
		newModel.transform.parent = searchChild(parentModel.transform, parentBipName);
		
		// The root takes the bone's layer; in the lobby the whole part hierarchy is moved to
		// UILayer instead.
		newModel.gameObject.layer = newModel.transform.parent.gameObject.layer;
		if(isLobbyCopy == true)
			SetLayerRecursively(newModel.gameObject, LayerMask.NameToLayer("UILayer"));
		
		newModel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		newModel.transform.localPosition = new Vector3(newModel.transform.localPosition.x, 0.0f, newModel.transform.localPosition.z);
		newModel.transform.localPosition = new Vector3(newModel.transform.localPosition.x, newModel.transform.localPosition.y, 0.0f);
		
		// Zeroes the x, y and z rotation components and leaves w as it was.
		newModel.transform.localRotation = new Quaternion(0.0f, newModel.transform.localRotation.y, newModel.transform.localRotation.z, newModel.transform.localRotation.w);
		newModel.transform.localRotation = new Quaternion(newModel.transform.localRotation.x, 0.0f, newModel.transform.localRotation.z, newModel.transform.localRotation.w);
		newModel.transform.localRotation = new Quaternion(newModel.transform.localRotation.x, newModel.transform.localRotation.y, 0.0f, newModel.transform.localRotation.w);
		
		newModel.transform.localScale = new Vector3(1.0f, newModel.transform.localScale.y, newModel.transform.localScale.z);
		newModel.transform.localScale = new Vector3(newModel.transform.localScale.x, 1.0f, newModel.transform.localScale.z);
		newModel.transform.localScale = new Vector3(newModel.transform.localScale.x, newModel.transform.localScale.y, 1.0f);
	}
	
	/// <summary>
	/// Pre-order depth-first search of the descendants of childTrans, not childTrans itself: each
	/// child's name is checked before its subtree, and the first match wins. Returns null if
	/// nothing matches.
	/// </summary>
	public virtual Transform searchChild(Transform childTrans, string compareName){
		int childCount = 0;
		Transform retObj = null;
		Transform childObj = null;
			
		for(childCount = 0 ; childCount < childTrans.GetChildCount() ; childCount++){
			childObj = childTrans.GetChild(childCount);
			if(childObj.name.Equals(compareName)){
				retObj = childObj;
				break;
			}
			if(childObj.GetChildCount() > 0) {
				childObj = searchChild(childObj, compareName);
				if(childObj != null){
					retObj = childObj;
					break;
				}
			}
		}
		
		return retObj;
	}
}

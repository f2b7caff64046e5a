/*
 * Drives a tutorial companion through a per-frame state machine held in rushType: it waits out a
 * cooldown, hops in an arc to a random rush point, charges down the lane with a widened trigger
 * sphere, and hops back to its return point. Awake wires up the scene objects and SetScriptData
 * loads tuning values before Start launches the first return hop. Every hop shares one recipe:
 * reset jumpPower, then split the distance into equal forward steps sized so the height arc ends
 * back at ground level. Other objects call StartEvent, FinishEvent and DisAppear to pause, resume
 * or remove the companion.
 */
using UnityEngine;

[System.Serializable]
public class TutorialFriend : MonoBehaviour {
	public eFriendType FriendType;
	
	public float pastTime; //시간이 지남
	
	public Transform model; //프랜드의 모델
	public GameObject player; //플레이어
	public GameObject tutorialManager;//튜토리얼 매니저
	public Transform[] rushPoints; //프랜드가 돌진할 수 있는 포인트들
	public Transform rushFindPos;//프랜드가 돌진할 포인트
	public Vector3 rushReturnPos;//프랜드가 돌아올 포인트
	public Vector3 rushEndPos;//프랜드가 돌아오는 도중 멈출 포인트
	public Vector3 rushAppearPos; //프랜드가 탈것에 타면 나타나는 연출을 할 포인트
	public float startJumpPower = 30;//프랜드가 점프할때 초기 파워
	public float jumpInc = 2;//프랜드 점프의 감소량
	public float jumpPower; //프랜드의 점프 파워
	public float moveLength; //현재 위치에서 목표 위치까지의 거리
	public float moveInc; //프랜드가 한번 움직일때 이동거리
	public int rushDamage; //프랜드가 부딪혔을 때 타격량
	public float rushRadius;//사자가 돌진할때 캐릭터를 타격하기 위한 Collider 반경
	
	public SphereCollider sphere; //돌진할때 사용하는 구체 충돌체
	public float sphereRadiusWait; //대기 상태일때 구체 충돌체의 반경
	public float sphereRadiusAttack; //공격 상태일때 구체 충돌체의 반경
	public Transform rushEffect;//프랜드가 회전할 때 사용하는 이펙트
	public GameObject gaugePanel;//돌진이 가능할때까지 시간을 표시하는 게이지 패널
	
	public eRushType rushType;//프랜드의 타입
	public float coolTime = 5;//공격하지 않는 시간
	/// <summary>
	/// Holds the table value of cool_time; SetScriptData copies it into coolTime, which is the
	/// value the Wait state compares against.
	/// </summary>
	public float defCoolTime=5; //공격하지 않는 시간(Random시간을 정할때 변수 변화를 피하기 위해)
	public float rushSpeed = 30;//전방으로 돌진할 때 이동속도
	public int rushMaxCount = 1;//렛다운 횟수
	public GameObject soundManager;//SFX가 호출될 SoundManager
	public AudioClip rushStartSound;//프랜드가 공격할 때 사용하는 SFX
	
	/// <summary>
	/// Expects the rushPoints array to already have at least five slots and TutorialManager to have
	/// children rushPoint01 to rushPoint05, rushAppear, rushEnd and rushReturn; a missing one
	/// throws here rather than logging.
	/// </summary>
	public virtual void Awake(){
		if(model==null)
			Debug.LogError("FriendRush::Awake() model is null!");
		tutorialManager = GameObject.Find("TutorialManager");
		for(int i=0;i<5;i++)
			rushPoints[i] = tutorialManager.transform.Find("rushPoint0" + (i+1));
		rushAppearPos = tutorialManager.transform.Find("rushAppear").position;
		rushEndPos = tutorialManager.transform.Find("rushEnd").position;
		rushReturnPos = tutorialManager.transform.Find("rushReturn").position;
		player = GameObject.FindGameObjectWithTag("Player");
		if(player==null)
			Debug.LogError("TutorialFriend::SetPlayer() - player is null.");
		soundManager = GameObject.Find("SoundManager");
		if(soundManager==null)
			Debug.LogError("TutorialFriend::Awake() soundManager is null.");
		gaugePanel.SetActive(true);
		// Runs before Start, so SetScriptData reads the collider radius authored on the prefab as
		// the wait radius.
		SetScriptData();
	}
	
	/// <summary>
	/// The first state is Return, so the opening hop lands through UpdateFriendReturn and reports
	/// one success to the tutorial manager like any later return.
	/// </summary>
	public virtual void Start(){
		pastTime = 0;
		gaugePanel.SendMessage("SetGaugeNow",0.0f);
		rushType = eRushType.Return;
		transform.LookAt(rushReturnPos);
		jumpPower = startJumpPower;
		moveLength = (rushReturnPos - transform.position).magnitude;
		// With startJumpPower 30 and jumpInc 2 the divisor is 30/2*2+1 = 31: jumpPower runs 30, 28
		// … -30 over 31 frames, summing to zero, so at a steady frame time the height returns to 0
		// just as the 31st forward step covers moveLength.
		moveInc= moveLength / ((startJumpPower/jumpInc*2)+1);
		rushEffect.gameObject.SetActive(false);
		sphere.radius = sphereRadiusWait;
	}
	
	public virtual void Update () {
		// While the tutorial is paused no state advances, including pastTime, so cooldowns freeze
		// too.
		const bool bPause = true;
		if(TutorialManager.isPause == bPause)
			return;
		switch(rushType){
			case eRushType.Wait:
				UpdateFriendWait();
				break;
			case eRushType.ToAttack:
				UpdateFriendToAttack();
				break;
			case eRushType.Attack:
				UpdateFriendAttack();
				break;
			case eRushType.Return:
				UpdateFriendReturn();
				break;
			case eRushType.EventReturn:
				UpdateEventReturn();
				break;
			case eRushType.EventWait:
				UpdateEventWait();
				break;
			case eRushType.DisAppear:
				UpdateDisAppear();
				break;
		}
	}
	
	/// <summary>
	/// Enemy contacts are ignored so a charge keeps going through them; an obstacle cuts any state
	/// short with the same return hop used at the end of a charge.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other){
		if(other.tag == "Enemy"){
			//don't roll back
		}
		else if(other.tag == "Obstacle"){
			rushType = eRushType.Return;
			transform.LookAt(rushReturnPos);
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc= moveLength / ((startJumpPower/jumpInc*2)+1);
		}
	}
	
	/// <summary>
	/// Reads only level index 0 of the table entry whose type matches the constant; each parameter
	/// is optional and keeps its inspector value when its key is absent.
	/// </summary>
	public virtual void SetScriptData(){
		const int desiredFriendType = 65539;
		const int desiredLevel = 0;
		
		if(GameSceneInfo.FriendInfoTable==null){
			Debug.LogError("TutorialFriend::SetScriptData() - FriendInfoTable is null.");
			return;
		}
		
		int findNum=-1;
		for(int i=0;i<GameSceneInfo.FriendInfoTable.Length;i++){
			if(GameSceneInfo.FriendInfoTable[i].type == desiredFriendType){
				findNum = i;
				break;
			}
		}
		
		if(findNum<0){
			Debug.LogError("TutorialFriend::SetScriptData - Do not exist FriendInfoTable");
			return;
		}
		
		if(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel]==null){
			Debug.LogError("TutorialFriend::SetScriptData - Do not exist friendLevel");
			return;
		}
		
		// Captured before any state changes the radius, so switching back to wait restores the
		// authored size.
		sphereRadiusWait = sphere.radius;
		
		if(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable.ContainsKey("cool_time")){
			defCoolTime = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable["cool_time"]);
			coolTime = defCoolTime;
		}
		if(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable.ContainsKey("rush_speed"))
			rushSpeed = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable["rush_speed"]);
		if(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable.ContainsKey("rush_count"))
			rushMaxCount = System.Convert.ToInt32(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable["rush_count"]);
		if(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable.ContainsKey("rush_damage"))
			rushDamage = System.Convert.ToInt32(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable["rush_damage"]);
		
		// Only RushLion loads rush_radius and sets the attack radius from it; other types keep
		// sphereRadiusAttack as authored.
		if(FriendType == eFriendType.RushLion){
			if(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable.ContainsKey("rush_radius"))
				rushRadius = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[findNum].friendLevel[desiredLevel].paramTable["rush_radius"]);
			sphereRadiusAttack = rushRadius;
		}
	}
	
	//in Wait, because of Animation speed change
	public virtual void UpdateFriendWait(){
		if(!model.animation.isPlaying){
			model.animation["run"].speed=1;
			model.animation.CrossFade("run",0.2f);
		}
		rushEffect.gameObject.SetActive(false);
		AdjustPosition(rushReturnPos);
		GaugeInWait();
		
		pastTime += Time.deltaTime;
		// Once the cooldown expires, the hop arc is computed toward a random rush point and the
		// gauge is hidden; GaugeInWait shows it again on the next Wait frame.
		if(pastTime >= coolTime){
			pastTime = 0;
			rushType = eRushType.ToAttack;
			rushFindPos = FindRandomPosition();
			transform.LookAt(rushFindPos);
			jumpPower = startJumpPower;
			moveLength = (rushFindPos.transform.position - transform.position).magnitude;
			moveInc= moveLength / ((startJumpPower/jumpInc*2)+1);
			
			gaugePanel.SetActive(false);
		}
	}
	
	//check actual posiotion with to-be-there position 
	public virtual void AdjustPosition(Vector3 dest){
		float val;
		val = dest.x - transform.position.x;
		if(val > 0.05f){
			transform.position = new Vector3(transform.position.x + 0.02f, transform.position.y, transform.position.z);
		}
		else if(val < -0.05f){
			transform.position = new Vector3(transform.position.x - 0.02f, transform.position.y, transform.position.z);
		}
		val = dest.y - transform.position.y;
		if(val > 0.05f){
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		}
		else if(val < -0.05f){
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		}
		val = dest.z - transform.position.z;
		if(val > 0.05f){
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.02f);
		}
		else if(val < -0.05f){
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.02f);
		}
	}
	
	//check player's position
	public virtual Transform FindPlayerPosition(){
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player");
		Transform retTr=null;
		// Only rush points within 10 units of the player on the x axis qualify, so null is
		// returned when every point is farther away.
		float minDist = 10;
		float dist=0;
		for(int i=0;i<5;i++){
			dist = Mathf.Abs(player.transform.position.x - rushPoints[i].position.x);
			if(minDist > dist){
				minDist = dist;
				retTr = rushPoints[i];
			}
		}
		
		return retTr;
	}
	
	//determine a random position
	public virtual Transform FindRandomPosition(){
		int rand;
		// Range(0, 6) gives 0 to 5, and after subtracting one, -1 is clamped to 0, so
		// rushPoints[0] is picked with chance 2/6 and each other point with 1/6; the upper clamp
		// never fires.
		rand = Random.Range(0, 6);
		rand -= 1;
		if(rand < 0)
			rand = 0;
		else if(rand > 4)
			rand = 4;
		return rushPoints[rand];
	}
	
	//this is a method for jumping toward a destination
	public virtual void UpdateFriendToAttack(){
		float temp = transform.position.y + jumpPower*Time.deltaTime;
		transform.position = new Vector3(transform.position.x, temp, transform.position.z);
		jumpPower = jumpPower - jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		// Landing is detected as the first frame at or below ground; height is then forced to
		// exactly 0 and yaw set to 180 so the charge heads toward negative z.
		if(0 >= transform.position.y){
			rushType = eRushType.Attack;
			int moveY = 0;
			transform.position = new Vector3(transform.position.x, moveY, transform.position.z);
			transform.eulerAngles = new Vector3(0,180,0);
			model.animation.CrossFadeQueued("run_attack",0.2f,QueueMode.PlayNow);
			rushEffect.gameObject.SetActive(true);
			sphere.radius = sphereRadiusAttack;
			
			soundManager.SendMessage("PlaySoundEffect",rushStartSound);
		}
	}
	
	//this is a method in the attack, jump toward front
	public virtual void UpdateFriendAttack(){
		// With the 180 yaw from landing, forward is negative z, so the charge ends once z passes
		// below rushEndPos.z.
		transform.Translate(Vector3.forward * rushSpeed * Time.deltaTime);
		
		// Keeps the height inside a small band around 0 during the charge, correcting by 0.02 per
		// frame.
		if(transform.position.y > 0.05f){
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.02f, transform.position.z);
		}
		else if(transform.position.y < -0.01f){
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		}
		
		if(transform.position.z < rushEndPos.z){
			rushType = eRushType.Return;
			transform.LookAt(rushReturnPos);
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc= moveLength / ((startJumpPower/jumpInc*2)+1);
			rushEffect.gameObject.SetActive(false);
			sphere.radius = sphereRadiusWait;
		}
	}
	
	//this is a method in returning, jump toward original position
	public virtual void UpdateFriendReturn(){
		float temp = transform.position.y + jumpPower*Time.deltaTime;
		transform.position = new Vector3(transform.position.x, temp, transform.position.z);
		jumpPower = jumpPower - jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		if(0 >= transform.position.y){
			// Each completed return landing counts as one success, whether it followed a charge,
			// an obstacle hit or the start.
			tutorialManager.SendMessage("AddSuccessCount",1);
			int moveY = 0;
			transform.position = new Vector3(transform.position.x, moveY, transform.position.z);
			transform.eulerAngles = new Vector3(0,180,0);
			rushType = eRushType.Wait;
			model.animation.CrossFadeQueued("run",0.2f,QueueMode.PlayNow);
			rushEffect.gameObject.SetActive(false);
			sphere.radius = sphereRadiusWait;
		}
	}
	
	//gauge in wait, calculate ClearTime and display to Gauge
	public virtual void GaugeInWait(){
		// On reactivation the gauge is set directly with SetGaugeNow; while it is already shown,
		// SetGauge is sent instead. The fraction is pastTime/coolTime, e.g. 2.5/5 = 0.5.
		if(!gaugePanel.active){
			gaugePanel.SetActive(true);
			if(pastTime <= 0)
				gaugePanel.SendMessage("SetGaugeNow",0.0f);
			else
				gaugePanel.SendMessage("SetGaugeNow",pastTime/coolTime);
		}
		else{
			if(pastTime <= 0)
				gaugePanel.SendMessage("SetGaugeNow",0.0f);
			else
				gaugePanel.SendMessage("SetGauge",pastTime/coolTime);
		}
	}
	
	//for event
	public virtual void StartEvent(){
		//after event, do not reverse
		if(rushType == eRushType.Wait){
			rushType = eRushType.EventWait;
			rushEffect.gameObject.SetActive(false);
			sphere.radius = sphereRadiusWait;
		}
		//in the process of event, reverse
		else{
			// Any other state, including mid-hop or mid-charge, restarts a hop from the current
			// position back to the return point.
			rushType = eRushType.EventReturn;
			transform.LookAt(rushReturnPos);
			jumpPower = startJumpPower;
			moveLength = (rushReturnPos - transform.position).magnitude;
			moveInc= moveLength / ((startJumpPower/jumpInc) * 2+1);
			rushEffect.gameObject.SetActive(false);
			sphere.radius = sphereRadiusWait;
		}
	}
	
	//for event
	public virtual void FinishEvent(){
		// pastTime is left as it stood, so the cooldown resumes rather than restarting.
		rushType = eRushType.Wait;
	}
	
	//for event
	public virtual void UpdateEventReturn(){
		float temp = transform.position.y + jumpPower*Time.deltaTime;
		transform.position = new Vector3(transform.position.x, temp, transform.position.z);
		jumpPower = jumpPower - jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		// Landing after an event return resets the cooldown, so the gauge starts empty while the
		// event runs.
		if(0 >= transform.position.y){
			pastTime = 0;
			int moveY = 0;
			transform.position = new Vector3(transform.position.x, moveY, transform.position.z);
			transform.eulerAngles = new Vector3(0,180,0);
			rushType = eRushType.EventWait;
			model.animation.CrossFade("run");
		}
	}
	
	//for event
	public virtual void UpdateEventWait(){
		if(!model.animation.isPlaying)
			model.animation.CrossFade("run",0.2f);
		GaugeInWait();
		AdjustPosition(rushReturnPos);
		// Progress stops half a second short of coolTime, e.g. at 4.5 with coolTime 5, so the
		// gauge never fills during an event and, after FinishEvent, Wait still needs about 0.5 s
		// before it charges.
		if(pastTime < coolTime - 0.5f){
			pastTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Uses the same hop recipe, aimed at rushAppearPos, and shrinks the sphere back so the
	/// departing companion no longer hits at attack size.
	/// </summary>
	public virtual void DisAppear(){
		rushType = eRushType.DisAppear;
		transform.LookAt(rushAppearPos);
		jumpPower = startJumpPower;
		moveLength = (rushAppearPos - transform.position).magnitude;
		moveInc= moveLength / ((startJumpPower/jumpInc*2)+1);
		rushEffect.gameObject.SetActive(false);
		sphere.radius = sphereRadiusWait;
	}
	
	public virtual void UpdateDisAppear(){
		float temp = transform.position.y + jumpPower*Time.deltaTime;
		transform.position = new Vector3(transform.position.x, temp, transform.position.z);
		jumpPower = jumpPower - jumpInc;
		
		transform.Translate(Vector3.forward * moveInc);
		
		// The object is destroyed as soon as the rising arc reaches the appear point's height,
		// which can happen before the full forward distance is covered.
		if(rushAppearPos.y <= transform.position.y){
			Destroy(gameObject);
		}
	}
	
	public virtual void Main () {}
}

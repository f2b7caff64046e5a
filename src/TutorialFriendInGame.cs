/*
 * Drives a tutorial companion that waits at a home point, then leaps to a randomly picked rush
 * point, charges toward the player side, and leaps back home. Update dispatches on rushType each
 * frame, unless TutorialManager.isPause is set, and every state change is made together with its
 * own setup of facing, jump speed, step length, effect and collider radius. Awake fills the rush
 * points and anchor positions from GameManager children and loads tuning from
 * GameSceneInfo.FriendInfoTable before Start begins the first homeward arc. StartEvent,
 * FinishEvent and DisAppear let outside code hold the companion in place, release it, or send it
 * away and destroy it.
 */
using UnityEngine;

public class TutorialFriendInGame : MonoBehaviour
{   
    public eFriendType  FriendType;	
    
    /// <summary>
    /// Seconds accumulated toward coolTime while waiting; also drives the gauge ratio.
    /// </summary>
    public float    pastTime;   //현재 쿨타임 시간.
    public Transform    model;
    
    //데이터.    
    public GameObject   player;
    public GameObject   gameManager;        
    /// <summary>
    /// Needs at least five slots already allocated, since Awake writes indices 0 to 4 into it
    /// without creating the array.
    /// </summary>
    public Transform[]  rushPoints;           //돌진 포인트 배열.
    public Transform    rushFindPos;          //돌진 포인트 중 플레이어와 가장 가까운 곳의 좌표.
    public Vector3      rushReturnPos;        //돌진 초기 위치. - 돌아갈때 이동해야 할 위치.
    public Vector3      rushEndPos;           //돌진 마지막 위치 - 처음에 뛰어 나올 위치.
    public Vector3      rushAppearPos;        //나타나는 위치 - 가진 시간이 지나면 위로 사라짐.
    /// <summary>
    /// Upward speed at the start of every arc; jumpInc is subtracted from it once per frame, not
    /// per second.
    /// </summary>
    public float        startJumpPower = 30.0f; 
    public float        jumpInc = 2.0f;         
    public float        jumpPower;              
    /// <summary>
    /// moveLength is the straight-line distance to the arc's target, and moveInc is the forward
    /// step taken each frame so the arc covers that distance by landing.
    /// </summary>
    public float        moveLength;
    public float        moveInc;                
    public int          rushDamage;
    public float        rushRadius;             //돌진 범위
    public SphereCollider sphere;
    /// <summary>
    /// Set from the sphere's own radius in SetScriptData, so the inspector value is the waiting
    /// size.
    /// </summary>
    public float        sphereRadiusWait;       //돌진 전 컬리젼 범위.
    /// <summary>
    /// Only set in SetScriptData for RushLion; other types keep whatever value the inspector gave.
    /// </summary>
    public float        sphereRadiusAttack;     //돌진 후 컬리젼 범위.
    public Transform    rushEffect;             //돌진과 함께 나오는 이펙트.    
    public GameObject   gaugePanel;             //쿨타임 UI.
    public eRushType    rushType;
    public float        coolTime = 5;           //돌진 기다리는 시간.
    public float        defCoolTime = 5;
    public float        rushSpeed = 30;
    public int          rushMaxCount = 1;
    
    //사운드.
    public GameObject	soundManager;			//사운드 매니저.
    public AudioClip	rushStartSound;	
    
    public virtual void Awake ()
    { 
    	if(model == null)
    		Debug.LogError("FriendRush::Awake() model is null!");
    	
    	gameManager = GameObject.Find("GameManager");
    	
    	// The children rushPoint01 to rushPoint05 and rushAppear, rushEnd and rushReturn must
    	// exist under GameManager, because their positions are read directly.
    	for(int i=0; i<5; i++)
    		rushPoints[i] = gameManager.transform.Find("rushPoint0" + (i+1));
    	
    	rushAppearPos = gameManager.transform.Find("rushAppear").position;
    	rushEndPos = gameManager.transform.Find("rushEnd").position;
    	rushReturnPos = gameManager.transform.Find("rushReturn").position;
    	
    	player = GameObject.FindGameObjectWithTag("Player");  //TutorialFriend은 실행 시 컴포넌트가 비활성화되있어서, 그때 스크립트에 TutorialGamePlayer컴포넌트 값이 null이 들어간다.
    	if(player == null)
    		Debug.LogError("TutorialFriend::SetPlayer() - player is null.");
    	
		//'사운드매니저' 객체.			
	  	soundManager = GameObject.Find("SoundManager");			              
	  	if(soundManager == null)
    		Debug.LogError("TutorialFriend::Awake() soundManager is null.");
    	
    	gaugePanel.SetActive (true);
    	// Runs here in Awake so sphereRadiusWait holds the inspector radius before Start assigns
    	// it back to the sphere.
    	SetScriptData ();
    }
	
	public virtual void Start ()
	{
		pastTime = 0;
		gaugePanel.SendMessage ("SetGaugeNow", 0.0f);
		// The companion begins by arcing from wherever it was placed to the home point; it only
		// starts counting cooldown after that first landing.
		rushType = eRushType.Return;
        
        transform.LookAt (rushReturnPos);
        jumpPower = startJumpPower;
        moveLength = (rushReturnPos - transform.position).magnitude;
        // Division binds before multiplication, so with the defaults this is 30 / 2 * 2 + 1 = 31.
        // That is the number of frames jumpPower takes to go from 30 down to -30 in steps of 2,
        // and with a steady frame time the height sum over those frames is zero, so an arc started
        // at ground level lands after 31 frames with moveLength covered.
        moveInc = moveLength / (startJumpPower / jumpInc*2+1);        
        rushEffect.gameObject.SetActive(false);
        sphere.radius = sphereRadiusWait;
	}
	
	public virtual void Update () 
	{		
		if(TutorialManager.isPause==true)
			return;
		
		switch(rushType)
		{
		// States are entered as Return, then Wait, ToAttack, Attack and back to Return; the Event
		// states and DisAppear are reached only through the public methods below.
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
	
	public virtual void OnTriggerEnter (Collider other)
	{
		//공격에 닿았으나, 장애물은 그대로 뛰어넘는다.
		if(other.tag == "Enemy")
			return;
		
		// Any obstacle contact, in any state, abandons the current move and arcs home from the
		// current position.
		if(other.tag == "Obstacle")
		{
			rushType = eRushType.Return;		
	        
	        transform.LookAt (rushReturnPos);
	        jumpPower = startJumpPower;
	        moveLength = (rushReturnPos - transform.position).magnitude;
	        moveInc = moveLength / (startJumpPower / jumpInc*2+1);
		}		
	}
    
    public virtual void SetScriptData()
    {    		
		// Fixed type code looked up in the table; level index 0 is always used.
		int friendType = 65539;
		int level = 0;
			
		if (GameSceneInfo.FriendInfoTable == null)
		{
	    	Debug.LogError("TutorialFriend::SetScriptData() - FriendInfoTable is null.");
	    	return;
		}
		
		int index = -1;
		
		for(int i=0; i<GameSceneInfo.FriendInfoTable.Length; i++)
		{			
			if(GameSceneInfo.FriendInfoTable[i].type == friendType)
			{
				index = i;
				break;
			}
		}
		
		if(index < 0)
		{
			Debug.LogError("TutorialFriend::SetScriptData - Do not exist FriendInfoTable");
			return;
		}
		
		if(GameSceneInfo.FriendInfoTable[index].friendLevel[level] == null)
		{
			Debug.LogError("TutorialFriend::SetScriptData - Do not exist friendLevel");
			return;
		}
        			    
        // Each parameter below is optional; a missing key leaves the field's current value in
        // place.
        sphereRadiusWait = sphere.radius;
	      
    	if(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable.ContainsKey("cool_time"))
    	{
    		defCoolTime = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable["cool_time"]);
			// Both are set so a later reset of coolTime can go back to defCoolTime.
			coolTime = defCoolTime;    		
    	}	      

	    if(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable.ContainsKey("rush_speed"))
    		rushSpeed = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable["rush_speed"]);

	    if(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable.ContainsKey("rush_count"))
    		rushMaxCount = System.Convert.ToInt32(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable["rush_count"]);		    	    
    	   
    	if(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable.ContainsKey("rush_damage"))
    		rushDamage = System.Convert.ToInt32(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable["rush_damage"]);

    	if(FriendType == eFriendType.RushLion)
    	{
		    if(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable.ContainsKey("rush_radius"))
		    	rushRadius = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[index].friendLevel[level].paramTable["rush_radius"]);
		    
		    sphereRadiusAttack = rushRadius;
    	}
    }
		
	public virtual void UpdateFriendWait ()
	{
		//애니메이션 선택.
		if(!model.animation.isPlaying)
		{
			model.animation["run"].speed = 1.0f;
			model.animation.CrossFade ("run", 0.2f);
		}
		
		rushEffect.gameObject.SetActive (false);
        // Corrects drift from the home point slowly while the run animation plays.
        AdjustPosition(rushReturnPos);
		GaugeInWait ();
		
		pastTime+=Time.deltaTime;
		// For example, with coolTime 5 the rush starts on the first frame pastTime reaches 5, and
		// pastTime restarts at 0.
		if(coolTime<=pastTime)
        {        	        	
        	pastTime = 0;
        	rushType = eRushType.ToAttack;
        	
			rushFindPos = FindRandomPosition ();
	        // Faces the rush point's first child, while moveLength is measured to the rush point
	        // itself, so the arc aims along that child's direction over the distance to the point.
	        transform.LookAt (rushFindPos.GetChild(0));
	        jumpPower = startJumpPower;
	        moveLength = (rushFindPos.position - transform.position).magnitude;
	        moveInc = moveLength / (startJumpPower / jumpInc*2+1);		        
			
			// The gauge stays hidden during the whole rush; GaugeInWait shows it again on the next
			// Wait frame.
			gaugePanel.SetActive(false);
        }
	}
	
	//위치를 맞춰주는 함수
	public virtual void AdjustPosition (Vector3 dest)
	{
		// Each axis moves 0.02 per frame toward dest only when it is off by more than 0.05.
		// Because the step is smaller than the dead zone it never overshoots: an offset of 0.06
		// becomes 0.04 and then stops.
		float param = dest.x - transform.position.x;				
		
		if(param >0.05f)
		{			
			float temp = transform.position.x + 0.02f;			
			Vector3 tempPos = transform.position;
			tempPos.x = temp;
			transform.position = tempPos;
		}
		else if(param <-0.05f)
		{			
			float temp = transform.position.x - 0.02f;			
			Vector3 tempPos = transform.position;
			tempPos.x = temp;
			transform.position = tempPos;
		}
		
		param = dest.y - transform.position.y;
		
		if(param >0.05f)
		{			
			float temp = transform.position.y + 0.02f;			
			Vector3 tempPos = transform.position;
			tempPos.y = temp;
			transform.position = tempPos;
		}
		else if(param <-0.05f)
		{			
			float temp = transform.position.y - 0.02f;			
			Vector3 tempPos = transform.position;
			tempPos.y = temp;
			transform.position = tempPos;
		}
		
		param = dest.z - transform.position.z;
		
		if(param >0.05f)
		{			
			float temp = transform.position.z + 0.02f;			
			Vector3 tempPos = transform.position;
			tempPos.z = temp;
			transform.position = tempPos;
		}
		else if(param <-0.05f)
		{			
			float temp = transform.position.z - 0.02f;						
			Vector3 tempPos = transform.position;
			tempPos.z = temp;
			transform.position = tempPos;
		}		
	}
	
	/// <summary>
	/// Picks the rush point nearest the player along x only, among those closer than 10 units;
	/// returns null when none is that close.
	/// </summary>
	public virtual Transform FindPlayerPosition()
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player");
		
		Transform findPoint = null;
		float chaseDist = 10;
		float dist=0;
		
		for(int i=0; i<5; i++)
		{				
			dist = Mathf.Abs(player.transform.position.x - rushPoints[i].position.x);
			
			if(dist<chaseDist)
			{
				chaseDist = dist;
				findPoint = rushPoints[i];
			}
		}
		
		return findPoint;
	}
	
	public virtual Transform FindRandomPosition()
	{
		int index;
		// Random.Range with integers excludes 6, so this yields -1 to 4. After clamping, index 0
		// is chosen for both -1 and 0 (2 in 6) and indices 1 to 4 each 1 in 6.
		index = Random.Range (0, 6)-1;					//캐릭터가 없는 곳을 선택하기 위해 1개줄이고 대입.
		
		if(index<0)				//0보다 작으면 0이 배정된다.
			index=0;
		else if(index>4)		//4보다 크면 4가 배정된다.
			index=4;
		
		return rushPoints[index];
	}
		
	public virtual void UpdateFriendToAttack ()
	{
		//공격하러 점프해서 날아감.
		float temp = transform.position.y + jumpPower * Time.deltaTime;
        Vector3 tempPos = transform.position;
        tempPos.y = temp;
        transform.position = tempPos;            
        jumpPower-=jumpInc;
        
        transform.Translate (Vector3.forward*moveInc);

        // Landing is detected as soon as height drops to or below zero, so the final step may dip
        // under the ground before being snapped to 0.
        if(transform.position.y <= 0)
        {
        	rushType = eRushType.Attack;
        	
            //위치를 조준한 곳에 정확히 넣는다.
            int fixPos = 0;
            Vector3 fixVec = transform.position;
            fixVec.y = fixPos;
            transform.position = fixVec;                    
            
            // A yaw of 180 makes local forward point along -z, which is the direction
            // UpdateFriendAttack's charge and its rushEndPos.z test rely on.
            transform.eulerAngles = new Vector3(0, 180, 0);

            model.animation.CrossFadeQueued ("run_attack", 0.2f, QueueMode.PlayNow);
            
            rushEffect.gameObject.SetActive(true);
            
            sphere.radius = sphereRadiusAttack;   
            
            soundManager.SendMessage("PlaySoundEffect", rushStartSound);
        }
	}
	
	public virtual void UpdateFriendAttack ()
	{
		// The charge moves by rushSpeed units per second, unlike the jump arcs, which move a fixed
		// step per frame.
		transform.Translate (Vector3.forward * rushSpeed * Time.deltaTime);   
		
		//땅에 붙어서 움직일 수 있도록 한다.		
		if (transform.position.y > 0.05f) {						
			// Keeps height between -0.01 and 0.05 by 0.02 per frame instead of snapping.
			float temp = transform.position.y - 0.02f;
        	Vector3 tempPos = transform.position;
        	tempPos.y = temp;
        	transform.position = tempPos;  
		}		
		else if (transform.position.y < -0.01f) {						
			float temp = transform.position.y + 0.02f;
        	Vector3 tempPos = transform.position;
        	tempPos.y = temp;
        	transform.position = tempPos;  
		}
			     	
        // The charge ends once it passes the end marker along -z.
        if(transform.position.z < rushEndPos.z)
        {
        	rushType = eRushType.Return;
        	
	        transform.LookAt (rushReturnPos);
	        jumpPower = startJumpPower;
	        moveLength = (rushReturnPos - transform.position).magnitude;
	        moveInc = moveLength / (startJumpPower / jumpInc*2+1);

	        rushEffect.gameObject.SetActive(false);
	        
	        sphere.radius = sphereRadiusWait;   
        }                        
	}

	public virtual void UpdateFriendReturn ()
	{
        float temp = transform.position.y + jumpPower * Time.deltaTime;
        Vector3 tempPos = transform.position;
        tempPos.y = temp;
        transform.position = tempPos;	            
        jumpPower-=jumpInc;
        
        transform.Translate (Vector3.forward*moveInc);
        
        if(transform.position.y <= 0)
        {          	
        	// The success count is sent only on landing from a normal return; UpdateEventReturn
        	// sends nothing.
        	gameManager.SendMessage("AddSuccessCount", 1);
        	
        	int fixPos = 0;
            Vector3 fixVec = transform.position;
            fixVec.y = fixPos;
            transform.position = fixVec;
            
            transform.eulerAngles = new Vector3(0, 180, 0);
            
       		rushType = eRushType.Wait;

       		model.animation.CrossFadeQueued ("run", 0.2f, QueueMode.PlayNow);
            rushEffect.gameObject.SetActive(false);
            sphere.radius = sphereRadiusWait;
        }
	}	
	
	public virtual void GaugeInWait ()
	{
		// The first frame after the panel was hidden jumps straight to the current ratio; later
		// frames use SetGauge. For example, pastTime 2.5 with coolTime 5 sends 0.5.
		if(gaugePanel.active==false)
		{
			gaugePanel.SetActive (true);
			if(pastTime>0)
				gaugePanel.SendMessage ("SetGaugeNow", (float)(pastTime/coolTime));
			else
				gaugePanel.SendMessage ("SetGaugeNow", 0.0f);
		}
		else
		{
			if(pastTime>0)
				gaugePanel.SendMessage ("SetGauge", ((float)pastTime/coolTime));
			else
				gaugePanel.SendMessage ("SetGaugeNow", 0.0f);
		}
	}
	
	//이벤트 관련.
	public virtual void StartEvent ()
	{
		// When already waiting, the companion just stays put; from any other state it abandons the
		// move and arcs home.
		if(rushType == eRushType.Wait)
		{
			rushType = eRushType.EventWait;
									
	        rushEffect.gameObject.SetActive(false);
	        sphere.radius = sphereRadiusWait;
		}
		else
		{
			rushType = eRushType.EventReturn;		
			
	        transform.LookAt (rushReturnPos);
	        jumpPower = startJumpPower;
	        moveLength = (rushReturnPos - transform.position).magnitude;
	        moveInc = moveLength / (startJumpPower / jumpInc*2+1);
	        
	        rushEffect.gameObject.SetActive(false);
	        sphere.radius = sphereRadiusWait;
		}
	}
	
	public virtual void FinishEvent ()
	{
		// pastTime is kept, so the cooldown resumes from where the event hold left it.
		rushType = eRushType.Wait;
	}
	
	public virtual void UpdateEventReturn ()
	{
        float temp = transform.position.y + jumpPower * Time.deltaTime;
        Vector3 tempPos = transform.position;
        tempPos.y = temp;
        transform.position = tempPos;            
        jumpPower-=jumpInc;
        
        transform.Translate (Vector3.forward*moveInc);
        
        if(transform.position.y <= 0)
        {        	
        	// The cooldown restarts from zero after an event return.
        	pastTime = 0;
        	int fixPos = 0;
            Vector3 fixVec = transform.position;
            fixVec.y = fixPos;
            transform.position = fixVec;
            
            transform.eulerAngles = new Vector3(0, 180, 0);
            
       		rushType = eRushType.EventWait;

       		model.animation.CrossFade ("run");
        }
	}

	public virtual void UpdateEventWait ()
	{
		if(!model.animation.isPlaying)
			model.animation.CrossFade ("run", 0.2f);

		GaugeInWait ();
        AdjustPosition(rushReturnPos);
        
        // The cooldown only grows while below coolTime minus 0.5, so during an event the gauge
        // nearly fills but a rush never starts. With coolTime 5, pastTime stops between 4.5 and
        // 4.5 plus one frame's delta.
        if(pastTime<coolTime-0.5f)
        	pastTime += Time.deltaTime;
	}
    
    public virtual void DisAppear ()
    {
       	rushType = eRushType.DisAppear;            	
		
        transform.LookAt (rushAppearPos);
        jumpPower = startJumpPower;
        moveLength = (rushAppearPos - transform.position).magnitude;
        moveInc = moveLength / (startJumpPower / jumpInc*2+1);

        rushEffect.gameObject.SetActive(false);
       	
       	sphere.radius = sphereRadiusWait;       	
    }
    
    public virtual void UpdateDisAppear ()
    {
        float temp = transform.position.y + jumpPower * Time.deltaTime;
        Vector3 tempPos = transform.position;
        tempPos.y = temp;
        transform.position = tempPos;            
        jumpPower-=jumpInc;
        
        transform.Translate (Vector3.forward*moveInc);
        
        // The object is destroyed once its height reaches the appear marker's height, not when it
        // reaches its position.
        if(rushAppearPos.y <= transform.position.y)
        {                	
			Destroy(gameObject);	       		
        }
    }
}

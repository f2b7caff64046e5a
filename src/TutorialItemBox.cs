/*
 * Drives a tutorial item box that bounces down with shrinking hops, sways side to side between
 * fixed x limits, drifts along z each frame and spins its model. It is destroyed either when a
 * Player collider touches it, playing a pickup sound, or when it passes the CheckPoint's z, which
 * reports a fail to TutorialManager. Outside code can set its start height and jump values with
 * SetJumpPos, and stop the sway with SetMoveEnable. All motion halts while TutorialManager.isPause
 * is set.
 */
using UnityEngine;

public class TutorialItemBox : MonoBehaviour
{
    public float    moveSpeed = 1;			//이동 속도.
    public float    rotationSpeed = 5;		//회전 속도.
    public Transform checkPoint;          //중앙 체크 포인트.    
    public Transform model;
    
    //왔다갔다.
    public bool isMove;             //움직일건지 멈출건지.
    public float moveX;             //움직일 x 좌표의 이동 값. (양수만)
    /// <summary>
    /// True moves toward +x, and the bounds below reverse it.
    /// </summary>
    public bool moveIsLeft;         //true: 왼쪽으로 이동. false: 오른쪽으로 이동.
    public float leftMax = 4.5f;            //최대 이동치.
    public float rightMax = -4.5f;          //ui에 표시되는 인벤토리 값에 맞춘 값

    public eDropItemType dropItemType;
    public GameObject tutorialManager;       //튜토리얼 매니저.
    	
    //점프.
    public bool inJump = true; 		//true: 점프가 진행된다.
    public float startJumpPower = 1;		//입력된 점프 초기값.
    public float jumpPower;			//적용되는 실제 점프량.
    public float jumpInc = 1;			//떨어지는 양.
    
    //사운드.
    public AudioClip	getSound;			//아이템 먹을 때 사운드. 	
    public GameObject	soundManager;		//사운드 매니저.
    
    public virtual void SetDropItemType(eDropItemType type) 
    {
        dropItemType = type;
    }    

    public virtual void Awake()
    {
    	tutorialManager = GameObject.Find("TutorialManager");
    	if(tutorialManager == null)
    		Debug.LogError("TutorialItemBox::Awake - tutorialManager is null.");
    	
    	checkPoint = tutorialManager.transform.Find("CheckPoint");
    	if(checkPoint == null)
        	Debug.LogError("TutorialItemBox::Awake - checkPoint is null!");
        	
        // rotationSpeed becomes moveX + 1, so faster-swaying boxes spin faster: 3 to 6 degrees per
        // frame.
        moveX = Random.Range(2.0f, 5.0f);
        rotationSpeed = 3 + moveX - 2;
        // Integer range 0 to 19, so 9 of 20 values start the box moving toward +x.
        if (Random.Range(0, 20) > 10)
            moveIsLeft = true;
        else
            moveIsLeft = false;

        inJump = true;
        isMove = true;
        
		soundManager = GameObject.Find("SoundManager");
		if(soundManager == null)
			Debug.LogError("ItemCoin::Awake() soundManager is NULL!");
    }
	public virtual void Update() 
    {
		if(TutorialManager.isPause==true)
			return;
		
        if (inJump == true)
        {
            float temp = transform.position.y + jumpPower * Time.deltaTime;
            Vector3 tempPos = transform.position;
            tempPos.y = temp;
            transform.position = tempPos;            
            jumpPower-=jumpInc;
            
            if(transform.position.y <= 0)	//점프해서 올라왔다 떨어져서 땅에 닿으면.
            {
            	// Each landing shrinks the next hop. With startJumpPower 10 it goes 6.67, 4.44,
            	// 2.96, then 1.98, so bouncing stops on the fourth landing; with the default of 1
            	// it stops on the first.
            	startJumpPower /= 1.5f;
            	
            	if(startJumpPower<=2)		//일정 수치 이하로 낮아지면 더 작아지지 않게 하고, 접촉됐다고 바꾼다.
            	{
            		inJump = false;
            		float fixPos = 0;
            		Vector3 fixVec = transform.position;
            		fixVec.y = fixPos;
            		transform.position = fixVec;
            	}
            	
            	jumpPower = startJumpPower;	//다시 초기값으로 이동.
            }
        }
        else if (transform.position.y > 0.03f) {						//땅에 붙어서 움직일 수 있도록 한다.
			float temp = transform.position.y - 0.02f;
        	Vector3 tempPos = transform.position;
        	tempPos.y = temp;
        	transform.position = tempPos;  
		}		
		else if (transform.position.y < -0.01f) {						//땅에 붙어서 움직일 수 있도록 한다.
			float temp = transform.position.y + 0.02f;
        	Vector3 tempPos = transform.position;
        	tempPos.y = temp;
        	transform.position = tempPos;  
		}
						            

        if (isMove)
        {            
            // Past 4.5 the box heads toward -x, and below -4.5 it heads toward +x, so it shuttles
            // between the two limits.
            if (transform.position.x > leftMax)
                moveIsLeft = false;
            if (transform.position.x < rightMax)
                moveIsLeft = true;

            if (moveIsLeft == true)
            {
                float temp = transform.position.x + moveX * Time.deltaTime;
                Vector3 tempPos = transform.position;
                tempPos.x = temp;
                transform.position = tempPos;
            }
            else
            {
                float temp = transform.position.x - moveX * Time.deltaTime;
                Vector3 tempPos = transform.position;
                tempPos.x = temp;
                transform.position = tempPos;
            }
        }

        // Adds the value JTool.DecryptFloat returns for GameSceneInfo.PlayDistanceDelta once per
        // frame, so the box moves with the shared play distance rather than with its own speed.
        float temp2 = transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
        Vector3 tempPos2 = transform.position;
        tempPos2.z = temp2;
        transform.position = tempPos2;
        
        if (transform.position.z > checkPoint.transform.position.z)
        {        	
        	tutorialManager.SendMessage("AddFailCount", 1);            
            Destroy(gameObject);
        }

        // The spin is applied per frame, not scaled by time.
        model.transform.Rotate(new Vector3(0, rotationSpeed, 0));
    }
    
    /// <summary>
    /// Packs three values into one Vector3: x sets the height, y sets startJumpPower and z sets the
    /// current jumpPower.
    /// </summary>
    public virtual void SetJumpPos (Vector3 param)
    {
    	float temp = param.x;
        Vector3 tempPos = transform.position;
        tempPos.y = temp;
        transform.position = tempPos;
        
        startJumpPower = param.y;
        jumpPower = param.z;
    }

	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player") 
		{	
			if(soundManager != null)
				soundManager.SendMessage("PlaySoundEffect", getSound);
			Destroy (gameObject);
		}
	}
	
	public virtual void SetMoveEnable (bool flag)
	{   
		isMove=flag;
	}
}

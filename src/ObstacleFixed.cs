using UnityEngine;

[System.Serializable]
public class ObstacleFixed : MonoBehaviour {
	public eObstacleFixedType obstacleType;//장애물 종류
	public int killPoint;//직접 부딪쳤을때 주는 점수.
	public int bulletPoint;//Player가 쏜 미사일에 부딪쳤을 때 주는 점수.
	public GameObject model;
	public Transform checkPoint;//진행방향의 첫번째 체크포인트
	public GameObject effectHit;//Player Bullet에 맞을 때 나오는 효과.
	public GameObject effectDie;//Player에게 죽을 때 나오는 효과.
	public GameObject risingEffect;
	public SphereCollider sphere; 
	
	public bool isOut;
	public float outTime;
	//Player가 밀친 방향과 힘.
	public Vector3 outDir;
	public float outPower;
	
	public float nowTime;//죽은 이후 시간을 체크한다.
	
	//눈사람 성장.
	public int snowCount;
	public GameObject snowEffect;
	
	public GameObject recordManager;//점수를 더하기 위해 참조.
	public GameObject gameManager;
	
	public GameObject soundManager;//사운드 출력을 위해 참조.
	public AudioClip[] bulletHitSounds;
	public AudioClip[] deadSounds;
	public AudioClip[] rushSounds;
	
	public ObstacleFixed() {
		outTime = 0.7f;
		

		snowCount = 3;//눈사람.
	}
	
	public void Awake () {
		if(model == null){
			Debug.LogError("ObstacleFixed::Awake - model is null.");
		}
		
		GameObject obstacleManager = GameObject.Find("ObstacleManager");
		checkPoint = obstacleManager.transform.Find("CheckPoint");//체크 포인트 지정.
		if(checkPoint == null){
			Debug.LogError("ObstacleFixed::Awake - checkPoint is null.");
		}
		
		sphere = (SphereCollider)GetComponent(typeof(SphereCollider));
		if(sphere == null){
			Debug.LogError("ObstacleFixed::Awake - sphere is null.");
		}
		
		//점수 매니져에게 마우스 클릭 횟수와 맞은 수를 알려주기 위해 참조해두기.
		recordManager = GameObject.Find("RecordManager");
		if(recordManager == null){
			Debug.LogError("ObstacleFixed::Awake - recordManger is null.");
		}
		
		//Sound 매니져
		soundManager = GameObject.Find("SoundManager");//StageManager / SoundManager
		if(soundManager == null)
			Debug.LogError("ObstacleFixed::Awake() soundManager is NULL!");
		
		//튜토리얼 매니져에게 지금 몇번째인지 알려주기 위해 참조.
		gameManager = GameObject.Find("GameManager");
		if(gameManager == null){
			Debug.LogError("TutorialObstacleFixed::Awake - tutorialManager is null.");
		}
		
		//Player가 밀어낼 때의 방향과 힘을 임의로 구해두기.
		outDir.x = Random.Range(-3.0f, 3.0f); // 좌 또는 우로 밀려난다.(0이 되지 않도록 범위를 설정해 둔다.)
		outDir.y = Random.Range(8.0f, 12.0f); // 0이 되면 안된다.(바닥에 파묻혀 있으면 올라오지 못함.)
		outDir.z = Random.Range(-8.0f, -4.0f); // 무조건 뒤로 가게 한다.
		outPower = Random.Range(80.0f, 120.0f);

		nowTime = 0;
	}
	
	public void Start () {
		if(obstacleType != eObstacleFixedType.Snowman)
			model.animation.Play();//눈사람은 Animation이 없음.
	}
	
	public void Update () {
		if(!isOut){ // 평범한 상황에서의 Obstacle 앞으로 나감.
			//전진!! 1초당 이 Obstacle에 부여된 Speed 값만큼 이동한다. - GameSubManager 부분으로 이동했음.
			float z = this.transform.position.z + JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
			Vector3 pos = this.transform.position;
			pos.z = z;
			this.transform.position = pos;
			
			//Obstacle의 z가 Player의 z보다 크면 도달한 것이다.
			if(this.transform.position.z > checkPoint.position.z){
				gameManager.SendMessage("AddSuccessCount", 1);
				Vector3 effectPos = this.transform.position;
				effectPos.y = 1.0f; //일단 맘대로 더 올린다.(박힐까봐)
				GameObject.Instantiate(effectDie, effectPos, Quaternion.identity);				
				Destroy(gameObject);
			}
		}else{//밀려 나갈 때의 Obstacle
			// The check runs before nowTime is advanced, so destruction happens on the first frame
			// after outTime (0.7 s by default) has been reached.
			if(nowTime >= outTime) {//시간이 outTime보다 커지면 Obstacle 파괴.
				GameObject.Instantiate(effectDie, this.transform.position, Quaternion.identity);
				PlayDeadSound();//사람이 죽는 소리.
				Destroy(gameObject);
			}
			nowTime += Time.deltaTime;
		}
	}
	
	public void OnTriggerEnter(Collider other) {
		// Comparing with a local true keeps the same result as testing the flag directly.
		bool bTrue = true;
		
		Player player = null;
		FriendDef friend = null;
		if(other.tag == "Player") {
			player = (Player)other.GetComponent(typeof(Player));
			// Touching the player knocks the obstacle away only while the player is rushing; a
			// plain contact does nothing here.
			if(player != null && player.isRush == bTrue) {
				OutAwayDefault();
				PlayRushHitSound();//신나게 충돌했다!
			}
		} else if(other.tag == "Boom"){//Boom에 부딪치면... 그냥 날아간다.-_-ㅋㅋ
			OutAwayDefault();
			//의도 없는 충돌이므로 특별한 소리를 내지 않아도.. ㅋㅋ
		} else if(other.tag == "Friend") {
			friend = (FriendDef)other.GetComponent(typeof(FriendDef));
			if(friend != null){
				OutAwayDefault();				
			}
		} else if(other.tag == "Bullet") {
			GameObject.Instantiate(effectHit, other.transform.position, Quaternion.identity);
			AddGameScore(bulletPoint, other.transform.position);
			
			if(obstacleType == eObstacleFixedType.Mushroom) { //버섯이라면,,
				// A mushroom grows only while its own animation is not playing, and only while
				// scale.y is still at most 1, so it can end slightly above 1 (for example 0.95
				// becomes 1.045, after which it stops).
				if(!model.animation.IsPlaying("g_obstacle_mushroom")){//사람을 죽엿을땐 뚱뚱해져봤자 그닥~ ㅋㅋ
					if(this.transform.localScale.y <= 1.0f){ //처음보다 커져보깅~ - 크기가 계속 커진다는게 재밋 ㅋㅋ
						this.transform.localScale = this.transform.localScale * 1.1f;
					}
				}																
			}else if(obstacleType == eObstacleFixedType.Snowman){
				SnowmanHit();
			}
			recordManager.SendMessage("ObstacleAttack");
			PlayBulletHitSound();//맞았다! ㄱㄷ
		} else if(other.tag == "FriendBullet") {
			GameObject.Instantiate(effectHit, other.transform.position, Quaternion.identity);
			AddGameScore(bulletPoint, other.transform.position);
			
			if(obstacleType == eObstacleFixedType.Mushroom) { //버섯이라면,,
				if(!model.animation.IsPlaying("g_obstacle_mushroom")){//사람을 죽엿을땐 뚱뚱해져봤자 그닥~ ㅋㅋ
					if(this.transform.localScale.y <= 1.0f){ //처음보다 커져보깅~ - 크기가 계속 커진다는게 재밋 ㅋㅋ
						this.transform.localScale = this.transform.localScale * 1.1f;
					}
				}																
			}else if(obstacleType == eObstacleFixedType.Snowman){				
				SnowmanHit();
			}
			
			recordManager.SendMessage("ObstacleAttack");
			PlayBulletHitSound();//맞았다! ㄱㄷ
		}
	}
	
	//Player가 밀어내는 경우에 해당.
	public void OutAwayDefault() {
		isOut = true;//밀려나간다.~
		// The trigger is turned off and the body made non-kinematic so physics takes over and the
		// precomputed force can throw the obstacle; Update then stops moving it forward because
		// isOut is true.
		this.collider.isTrigger = false;
		//밀침을 당할 때 Y축 운동을 함.(MonoBehaviour.Update())
		this.rigidbody.isKinematic = false;//이제 이 Object이 Rigidbody에 의해 영향을 받는다.
		this.rigidbody.AddForce(outDir * outPower);//임의의 방향과 힘으로 Obastacle을 밀어낸다.
		AddGameScore(killPoint);//Player의 점수 +
		// Calling this again on a second hit re-adds force and score, since isOut is not checked
		// first.
		recordManager.SendMessage("ObstacleDestroy");
	}
	
	/// <summary>
	/// The flag is ignored; the rising effect is always switched off when present.
	/// </summary>
	public void RisingEffect(bool flag) {
		if(risingEffect != null) risingEffect.SetActive(false);
	}
	
	//점수를 편하게 올리기 위해.
	public void AddGameScore(int point) {
		recordManager.SendMessage("AddScoreObstacle", point);
	}
	//AddScoreItem과는 조금 차이가 있다.
	public void AddGameScore(int point, Vector3 position) {
		PointResult data = new PointResult();
		data.point = point;
		data.position = position;
		
		recordManager.SendMessage("AddScoreObstacle", data);
	}
	
	public void SnowmanHit() {
		bool bTrue = true;
		
		//Snowman 박살.
		if(model.animation.IsPlaying("dead01") == bTrue) return;
		if(model.animation.IsPlaying("dead02") == bTrue) return;
		
		Transform childTrans = null;
		SphereCollider sphereCollider = (SphereCollider)GetComponent(typeof(SphereCollider));
		
		// snowCount starts at 3: the first hit hides part 3 and plays dead01, the second hides
		// part 2 and plays dead02, and at 1 further hits do nothing.
		if(snowCount == 2){//Snowman2 박살.
			childTrans = searchChild(model.transform, "g_obstacle_snowman2");
			if(childTrans != null)
				childTrans.gameObject.renderer.enabled = false;
			
			snowCount -= 1;//1줄어듬.
			
			model.animation.CrossFade("dead02");
			snowEffect.SetActive(true);
		}else if(snowCount == 3){//Snowman3 박살.
			childTrans = searchChild(model.transform, "g_obstacle_snowman3");
			if(childTrans != null)
				childTrans.gameObject.renderer.enabled = false;
			
			snowCount -= 1;//1줄어듬.
			
			model.animation.CrossFade("dead01");
			snowEffect.SetActive(true);
		}
	}
	
	/// <summary>
	/// Depth-first search below childTrans, excluding childTrans itself; the first name match in
	/// child order wins, and null is returned when nothing matches.
	/// </summary>
	public Transform searchChild(Transform childTrans, string compareName) {
		int i;
		Transform childTransTemp = null;
		Transform rightChildTran = null;
		
		for(i = 0; i < childTrans.GetChildCount(); i++){//childTrans 객체의 node 갯수만큼 반복.
			childTransTemp = childTrans.GetChild(i);//childTrans 객체의 nod 0부터 차례대로...

			//일치하면 그 노드를 반환
			if(childTransTemp.name.Equals(compareName) == true) {
				rightChildTran = childTransTemp;
				break;
			}
			
			//자식 노드가 존재하면 그 노드에서 다시 탐색...
			if(childTransTemp.GetChildCount() > 0){
				childTransTemp = searchChild(childTransTemp, compareName);
				if(childTransTemp != null){
					rightChildTran = childTransTemp;
					break;
				}
			}
		}//end for.
		
		return rightChildTran;
	}

	
	public void PlayBulletHitSound() {//편의상 분리시키는 함수.
		if(soundManager == null)
			return;
		
		// Random.Range with ints excludes the maximum, giving -1 to 3; clamping folds this into 0
		// to 2, so index 0 is chosen twice as often as 1 or 2. bulletHitSounds needs at least
		// three clips.
		int index = Random.Range(0 , (6 - 3 + 1)) - 1;//0 ~ 2 중 하나.
		if(index < 0)
			index = 0;
		if(index > 2)
			index = 2;
		
		soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[index]);
	}

	public void PlayDeadSound() {
		if(soundManager == null)
			return;
		
		// The value is 0 to 20, so 11 to 20 (10 values) pick clip 0 and 0 to 10 (11 values) pick
		// clip 1, which is close to half each. deadSounds needs at least two clips.
		int index = Random.Range(0 , (20 - 0 + 1));//0 ~ 20 중 하나.
		if(index > 10)
			index = 0;//사람 죽는 소리 1/2 확률
		else
			index = 1;//말 소리 1/2 확률
			
		soundManager.SendMessage("PlaySoundEffect", deadSounds[index]);
	}
	public void PlayRushHitSound() {
		if(soundManager == null)
			return;
		
		// Same split as PlayDeadSound; rushSounds needs at least two clips.
		int index = Random.Range(0 , (20 - 0 + 1));//0 ~ 20 중 하나.
		
		if(index > 10)
			index = 0;//사람 죽는 소리 1/2 확률
		else
			index = 1;//말 소리 1/2 확률
			
		soundManager.SendMessage("PlaySoundEffect", rushSounds[index]);
	}
}

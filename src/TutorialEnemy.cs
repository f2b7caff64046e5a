/*
 * Drives one tutorial enemy that runs forward along +z until it is shot down, knocked away or
 * passes the tutorial check point. Update moves it and, once isOut is set, times its removal.
 * OnTriggerEnter sorts contacts by tag into damage, slowing or a knock-away through
 * OutAwayDefault, then destroys the enemy when HP reaches zero. Failures and successes are
 * reported by SendMessage to TutorialManager, and score goes into the encrypted
 * GameSceneInfo.PlayScore with a bonus that depends on the enemy's z position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialEnemy : MonoBehaviour {
	
	public int type;
	public int level;
	public int HP = 10;
	public int maxHP = 10;
	public int Point;
	public Transform model;
	public Transform checkPoint;
	public float moveSpeed = 1;
	
	public bool isOut;
	private bool isDead;
	public float outTime = 0.7f;
	public Vector3 outDir;
	public float outPower = 0;
	public float outItemTime = 0.5f;
	
	public bool isOutItemSpawn;
	
	public bool isSlow;
	
	public bool isSlowHit;
	
	public Transform effectHit;
	public Transform effectDie;
	public GameObject effectSlow;
	public GameObject effectChange;
	public float tempGauge;
	public GameObject gaugePanel;
	
	//item
	public GameObject itemCoinGold;
	public GameObject itemCoinSilver;
	public GameObject itemCoinBronze;
	public GameObject itemJewelRuby;
	public GameObject itemJewelEmerald;
	public GameObject itemJewelSapphire;
	public GameObject itemJewelDiamond;
	public GameObject itemManager;
	public int coinRate;
	public int itemRate;
	
	public int itemSpawnType;
	
	public float nowTime;
	
	public GameObject tutorialManager;
	
	public bool isSuccessCheck;
	
	public GameObject recordManager;
	
	//bonus rate
	public float closeCombo15;
	public float closeCombo2;
	public GameObject bonusEffect15;
	public GameObject bonusEffect2;

	public GameObject soundManager;
	public AudioClip[] bulletHitSounds;
	public AudioClip[] deadSounds;
	public AudioClip[] outSounds;
	public AudioClip[] rushSounds;
	
	public void Awake() {
		
		// The check point is the child named "CheckPoint" under the object named
		// "TutorialManager"; Update compares the enemy's z against its z.
		this.tutorialManager = GameObject.Find ("TutorialManager");
		this.checkPoint = this.tutorialManager.transform.Find ("CheckPoint");
		
		if(tutorialManager == null)
			Debug.LogError("TutorialEnemy::Awake() - checkPoint is null.");

		this.soundManager = GameObject.Find ("SoundManager");
		if( soundManager == null )
			Debug.LogError("TutorialEnemy::Awake() - soundManager is null.");
		
		// A random launch vector (sideways x, upward y, negative z) and strength, used together by
		// OutAwayDefault.
		outDir.x = Random.Range (-3f, 3f);
		outDir.y = Random.Range (4f, 8f);
		outDir.z = Random.Range (-8f, -4f);
		outPower = Random.Range (80f, 100f);
		
		nowTime = 0;
		
		// Reporting to the tutorial manager is on by default; SetSuccessCheck(false) stops both
		// the fail and success counts.
		isSuccessCheck = true;
	}
	
	// Use this for initialization
	public void Start () {

		if(model == null)
			Debug.LogError("Enemy::Start() model is NULL!");

		// Copies the bonus thresholds once, so AddGameScore reads local values.
		this.CheckCloseCombo();
	}

	// Update is called once per frame
	public void Update () {
		
		// The static pause flag freezes movement and the knock-away timer.
		if( TutorialManager.isPause == true )
			return;
		
		// Once a one-shot clip such as "hit" or "attack" ends, the run loop resumes.
		if(!this.model.animation.isPlaying)
			this.model.animation.CrossFade("run");
		
		if( !this.isOut )
		{			
			// Speed is the decrypted PlaySpeed times moveSpeed, so halving moveSpeed halves how
			// far it moves each frame.
			transform.position = transform.position + Vector3.forward * JTool.DecryptFloat(GameSceneInfo.PlaySpeed) * moveSpeed * Time.deltaTime;
			// Passing the check point counts as a failure and shows the death effect at height 1.
			if( transform.position.z > checkPoint.position.z ) {
				if( isSuccessCheck == true ) tutorialManager.SendMessage("AddFailCount", 1);
				Vector3 effectPos = transform.position;
				effectPos.y = 1.0f;
				Instantiate(effectDie,effectPos, Quaternion.identity);
				Destroy(this.gameObject);
			}
		}
		else
		{			
			// While knocked away, physics moves the body; nowTime grows until outTime (0.7 s by
			// default), then the enemy is removed.
			nowTime += Time.deltaTime;
																				
			if( nowTime >= outTime ) 
			{
				this.PlayDeadSound();

				Instantiate(effectDie,transform.position, Quaternion.identity);
				Destroy(this.gameObject);
			}
			
			//out item spawn
			if( nowTime > outItemTime && !isOutItemSpawn ) {
				isOutItemSpawn = true;
			}
		}
		
	}
	
	public void OnTriggerEnter(Collider other) {
		// A knocked-away enemy ignores every later trigger.
		if( isOut )
			return;

		// Compared against player.isRush below.
		bool condition = true;
		
		if( other.tag == "Bullet" ) 	//Player Bullet(Normal)
		{						
			this.model.animation.CrossFade("hit");
			
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			this.PlayBulletHitSound();
			
			TakeDamage(GameSceneInfo.BulletDamage);
		}	
		else if ( other.tag == "FriendBullet") 	//FriendBullet
		{
						
			this.model.animation.CrossFade("hit");
			
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			
			FriendBullet fbull = null;
			fbull = (FriendBullet)other.GetComponent(typeof(FriendBullet));
			if(fbull != null)
			{
				if( fbull.friendBulletType == eFriendBulletType.Normal ) {
					TakeDamage((int)fbull.shotDamage);
				}
				else if ( fbull.friendBulletType == eFriendBulletType.Slow )	{
					// Each Slow hit halves moveSpeed while it is above 0.2: 1 becomes 0.5, then
					// 0.25, then 0.125, and then it stops halving.
					if( moveSpeed != 0 && moveSpeed > 0.2f ) 
						moveSpeed /= 2.0f;
					
					// Only the first Slow hit slows the run animation and attaches the slow
					// effect, parented so it follows the enemy.
					if( isSlowHit == false ) {
						isSlowHit = true;
						this.model.animation["run"].speed = 0.4f;
						this.model.animation.CrossFade("run", 0.5f);
						Vector3 effectPos = transform.position;
						GameObject effectTemp = (GameObject)Instantiate(effectSlow, effectPos, Quaternion.identity);
						effectTemp.transform.parent = transform;
					}
				}				
				else if ( fbull.friendBulletType == eFriendBulletType.Splash ) {
					TakeDamage((int)fbull.shotDamage);
				}
				else if ( fbull.friendBulletType == eFriendBulletType.Shockwave ) {
					float damage = 0;
					// Shockwave deals a percentage of current HP: HP 10 with shotDamage 30 gives
					// 3, while HP 3 gives 0.9, which truncates to 0.
					damage = HP * fbull.shotDamage / 100.0f;
					TakeDamage((int)damage);
				}
				else if ( fbull.friendBulletType == eFriendBulletType.Change ) {
					// Change removes the enemy at once with score and an event count, but does not
					// report a tutorial success.
					GameObject gameManager = (GameObject) GameObject.FindGameObjectWithTag("GameManager");
					gameManager.SendMessage("AddEventCount", 1);
					Instantiate(effectChange, other.transform.position, Quaternion.identity);
					AddGameScore(Point);
					this.PlayDeadSound();
					Destroy(this.gameObject);
				}
			}		
			
		}
		else if ( other.tag == "Friend") //Friend
		{
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			
			TutorialFriend fr = null;
			fr = (TutorialFriend) other.GetComponent(typeof(TutorialFriend));
			if( fr != null ) 
			{
				// Only friends in the Attack rush state score and knock the enemy away.
				if( fr.rushType ==  eRushType.Attack ) {
					AddGameScore(Point);
					StartCoroutine(OutAwayDefault());
					model.animation.CrossFadeQueued("hit", 0.2f, QueueMode.PlayNow);
					
					this.PlayRushHitSound();
				}
			}
		}
		else if( other.tag == "Obstacle") {
		}
		else if ( other.tag == "Player") 
		{
			TutorialPlayer player = null;
			player = (TutorialPlayer)other.GetComponent(typeof(TutorialPlayer));
			if( player != null ) 
			{						
				// A rushing player scores and knocks the enemy away; otherwise the enemy is still
				// knocked away, with no score, and plays "attack".
				if( player.isRush == condition )
				{
					AddGameScore(Point);
					StartCoroutine(OutAwayDefault());
					
					this.PlayRushHitSound();
				}
				else 
				{
					StartCoroutine(OutAwayDefault());
					this.model.animation.CrossFade("attack");
				}
			}			
		}
		else if( other.tag == "Boom") {			
			AddGameScore(Point);
			StartCoroutine(OutAwayDefault());		
		}
		else if ( other.tag == "SlowField" && isSlow == false )
		{
			isSlow = true;
			// Halved once per entry; OnTriggerExit doubles it back when isSlow is set.
			if( moveSpeed > 0.2f ) moveSpeed /= 2.0f;
		}
		
		// Checked after every contact; isDead blocks a second success count before Destroy takes
		// effect at the end of the frame.
		if( HP <= 0 && !isDead ) 
		{
			isDead = true;
			if( isSuccessCheck == true ) tutorialManager.SendMessage("AddSuccessCount", 1);
			Instantiate(effectDie,other.transform.position, Quaternion.identity);
			AddGameScore(Point);
			this.PlayDeadSound();
			Destroy(this.gameObject);	
		}
	}
	
	public void OnTriggerExit(Collider other) {	
		bool condition = true;
		
		if( other.tag == "SlowField" && isSlow == condition ) 
		{
			isSlow = false;
			moveSpeed *= 2.0f;
		}
	}
	
	public void TakeDamage(int damage) {	
		
		// The gauge appears on the first damage; tempGauge is the HP fraction, for example 7 of 10
		// gives 0.7, and it goes below zero on overkill.
		if( gaugePanel.active == false ) gaugePanel.SetActive(true);
		
		this.HP = HP - damage;
		this.tempGauge = HP / (float) maxHP;
		gaugePanel.SendMessage("SetGauge", tempGauge);

	}
	
	public void AddGameScore(int point) {
		
		int bonusTemp = point;
		
		// The closeCombo2 threshold is tested first: at or beyond it the points double, and at or
		// beyond closeCombo15 half is added with truncation, so 5 points become 7.
		if( transform.position.z >= closeCombo2 ) 
		{
			Instantiate(bonusEffect2, transform.position, Quaternion.identity);
			bonusTemp += point;
		}
		else if( transform.position.z >= closeCombo15 ) 
		{
			Instantiate(bonusEffect15, transform.position, Quaternion.identity);
			bonusTemp = (int) (bonusTemp + point * 0.5f);
		}
   		   
		// The score is stored encrypted, so it is decrypted, added to and re-encrypted.
		int temp = JTool.DecryptInt(GameSceneInfo.PlayScore);
		temp = temp + bonusTemp;
		GameSceneInfo.PlayScore = JTool.EncryptInt(temp);
	}
	
	public void CheckCloseCombo() {
		closeCombo15 = GameSceneInfo.CloseCombo15;
		closeCombo2 = GameSceneInfo.CloseCombo2;
	}
	
	public IEnumerator OutAwayDefault () {
		isOut = true;
		// Turning off trigger and kinematic mode makes the rigidbody dynamic, so the force
		// actually launches it; the out sound follows 0.2 s later.
		this.collider.isTrigger = false;
		this.rigidbody.isKinematic = false;
		this.rigidbody.AddForce(outDir * outPower);
		
		yield return new WaitForSeconds(0.2f);
		this.PlayOutSound();
	}
	
	/// <summary>
	/// Unlike OutAwayDefault, this uses the given vector as the whole force, without outPower.
	/// </summary>
	public IEnumerator OutAway(Vector3 dir) {
		isOut = true;
		this.collider.isTrigger = false;
		this.rigidbody.isKinematic = false;
		this.rigidbody.AddForce(dir);
		
		yield return new WaitForSeconds(0.2f);
		this.PlayOutSound();
	}
	
	public void SetSuccessCheck(bool flag) {
		isSuccessCheck = flag;
	}
	
	public void SpawnItem(int type) {
		
		GameObject itemBase = null;
		
		// Types 3 to 7 map to the gold coin and the four jewels; any other value spawns nothing.
		switch(type)
		{
		case 3: itemBase = (GameObject)Instantiate(itemCoinGold, this.transform.position, Quaternion.identity);
			break;
		
		case 4: itemBase = (GameObject)Instantiate(itemJewelRuby, this.transform.position, Quaternion.identity);
			break;
		
		case 5: itemBase = (GameObject)Instantiate(itemJewelEmerald, this.transform.position, Quaternion.identity);
			break;
		
		case 6: itemBase = (GameObject)Instantiate(itemJewelSapphire, this.transform.position, Quaternion.identity);
			break;
		
		case 7: itemBase = (GameObject)Instantiate(itemJewelDiamond, this.transform.position, Quaternion.identity);
			break;
		}
	}
	
	public void PlayBulletHitSound() {
		
		if( this.soundManager == null ) return;
		
		// Random.Range(0, 4) gives 0 to 3, minus 1 gives -1 to 2, and the clamp maps -1 to 0, so
		// index 0 is twice as likely.
		int id = Random.Range(0, 4) - 1;
		if( id < 0 ) id = 0;
		if( id > 2 ) id = 2;
		soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[id]);
	}
	
	public void PlayDeadSound() {
		
		if( this.soundManager == null ) return;
		
		// 0 to 20: the values 11 to 20 pick clip 0 (ten cases) and 0 to 10 pick clip 1 (eleven
		// cases).
		int id = Random.Range(0, 21);
		if( id > 10 ) id = 0; else id = 1;
		soundManager.SendMessage("PlaySoundEffect", deadSounds[id]);
	}
	
	public void PlayOutSound() {
		if( this.soundManager == null ) return;
		
		int id = Random.Range(0, 21);
		if( id > 10 ) id = 0; else id = 1;
		soundManager.SendMessage("PlaySoundEffect", outSounds[id]);
	}
	
	public void PlayRushHitSound() {
		
		if( this.soundManager == null ) return;
		
		int id = Random.Range(0, 21);
		if( id > 10 ) id = 0; else id = 1;
		soundManager.SendMessage("PlaySoundEffect", rushSounds[id]);
	}
	
}

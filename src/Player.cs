/*
 * Drives a player character in a Unity scene and dispatches Awake, Start and Update through
 * playerActionType to lobby, game, out, change and reborn behaviour. In game mode, each frame
 * moves the character along x from touch or mouse input, keeps it between right_max and left_max,
 * and fires bullet bursts on a timer. The burst rate, shot count and damage come from the
 * GameSceneInfo bullet tables, looked up by player type and inventory level. Collisions go through
 * OnTriggerEnter to shield-or-death handling, to item pickups that cycle between rush, panel and
 * magnet, and to bonus boxes recorded in bonusCheck. Most work with other objects is done by
 * SendMessage to a game manager, sound manager, cooltime panel and spawned indicators; InitPlayer
 * finds the game and sound managers, so Init must run before any path that messages them.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour
{
	/// <summary>
	/// Chooses which Awake, Start and Update branch runs. SetActionType, ChangeFinish and
	/// ChangePlayer change it at runtime.
	/// </summary>
	public ePlayerActionType	playerActionType = 0;

	/// <summary>
	/// Used as the integer key into the bullet tables and the character inventory, and to pick the
	/// branch in InitSpecialAbility.
	/// </summary>
	public ePlayerType			playerType = 0;

	public GameObject	gameManager = null;
	public GameObject	playerIndicator = null; // 사라지는 박이개 변수

	public Transform	model = null;

	/// <summary>
	/// left_max is the larger x value and right_max the smaller, so moving "left" increases x.
	/// InitPlayer replaces both with the x positions of the objects named PlayerLeft and
	/// PlayerRight when those objects exist.
	/// </summary>
	public float		left_max = 6.5f;
	public float		right_max = -6.5f;

	/// <summary>
	/// These fields drive desktop mouse dragging. v3_delta is the previous position minus the
	/// current one, so dragging the mouse right gives a negative x delta and moves the character
	/// toward right_max.
	/// </summary>
	public Vector3		v3_prev;
	public Vector3		v3_now;
	public Vector3		v3_delta;

	// 0 320부터 480까지 왼쪽, 오른쪽으로 나눔
	// 800 * 480 좌표계를 사용한다.
	public Rect			leftButtonRect = new Rect(0, 20, 390, 190);
	/// <summary>
	/// Both rects take x, y, width and height in the 800x480 reference space. AdjustMoveButtonRect
	/// scales them in place to the real screen, and they are tested against Touch.position, which
	/// is measured in pixels from the bottom-left corner.
	/// </summary>
	public Rect			rightButtonRect = new Rect(410, 20, 800, 190);

	public Vector2		touchDeltaPosition;
	public float		deltaSub;

	/// <summary>
	/// Holds the finger id of the finger that started outside both button rects and now drags the
	/// character; -1 means no such finger.
	/// </summary>
	public int			touchMoveIndex = -1;

	/// <summary>
	/// Holds the finger ids of the fingers on the left and right buttons; -1 means none.
	/// touchLastIndex is the only button finger whose hold actually moves the character, so when
	/// both buttons are held, the one pressed most recently wins.
	/// </summary>
	public int			touchLeftIndex = -1;
	public int			touchRightIndex = -1;
	public int			touchLastIndex = -1;

	public Touch		nowTouch;

	/// <summary>
	/// UpdatePlayerMoveButton reads indexes 0 to 4 of this array to choose where the glide after a
	/// button release stops. The searches find the nearest stop on each side only if the values are
	/// in ascending order.
	/// </summary>
	public float[]		touchCheckPoint;

	/// <summary>
	/// A true value means a glide after a button release is still running. It continues only on
	/// frames with no touches at all, and any new touch clears it.
	/// </summary>
	public bool			isLeftMove = false;
	public bool			isRightMove = false;

	/// <summary>
	/// The x position where a glide stops. SetMoveTo also writes it.
	/// </summary>
	public float		nextPoint;
	
	/// <summary>
	/// These are speed multipliers for button movement. InitPlayer sets both the left and right
	/// values to 1.5.
	/// </summary>
	public float		moveLeftNow = 0;
	public float		moveLeftMax = 0;

	public float		moveRightNow = 0;
	public float		moveRightMax = 0;

	/// <summary>
	/// True while the shots of one burst are still being spawned.
	/// </summary>
	public bool			isShot = false;
	/// <summary>
	/// These hold the active burst settings: seconds between bursts, seconds between shots inside a
	/// burst, and shots per burst. InitBullet and MaxShot overwrite them.
	/// </summary>
	public float		bulletRespawnTime = 0.5f;
	public float		bulletRespawnInc = 0.08f;
	public int			shotCount = 1;

	/// <summary>
	/// Keeps the normal-level stats so that MaxShot(false) can restore them after a max shot ends.
	/// </summary>
	public int			normalShotDamage = 0;
	public float		normalBulletRespawnTime;
	public float		normalBulletRespawnInc;
	public int			normalShotCount;

	/// <summary>
	/// Holds the stats that MaxShot(true) swaps in. They come from the highest bullet level for
	/// this player type.
	/// </summary>
	public int			maxShotDamage = 0;
	public float		maxBulletRespawnTime;
	public float		maxBulletRespawnInc;
	public int			maxShotCount;

	/// <summary>
	/// While isMaxShot is set, nowMaxShotTime counts up, and UpdatePlayerBullet reverts to normal
	/// fire once it passes maxShotTime.
	/// </summary>
	public bool			isMaxShot = false;
	public float		nowMaxShotTime = 0;
	public float		maxShotTime;
	public float		bulletNowTime = 0; // 총알이 발사되기까지 누적되는 시간
	public float		bulletNowSubTime = 0; // 총알 하나가 나가고 다음 총알까지 누적되는 시간
	public int			nowShot = 0; // 몇 발째 발사중인가

	public GameObject[]	normalBulletObject;	// 일반 타입 총알 프리팹
	public GameObject[]	maxBulletObject;	// 맥스 타입 총알 프리팹
	public GameObject[]	bulletTypes;		// 전체 총알 프리팹

	public Transform[]	bulletPoints;	// 일반 발사시 총알 생성되는 지점
	/// <summary>
	/// A max burst spawns two bullets per shot, at index nowShot and at nowShot + 3. This array
	/// therefore needs at least shotCount + 3 entries.
	/// </summary>
	public Transform[]	maxPoints;		// 맥스 발사시 총알 생성 지점

	public float[]		movePoint;		// 총알 생성시 이동 구간 체크

	/// <summary>
	/// Selects which effect the next item box gives. After GetItem it always stays in the range 0
	/// to 2.
	/// </summary>
	public int			itemType = 0;	// 박스 아이템별 효과 변수

	public Transform	Fang_A = null;

	/// <summary>
	/// While true, OnTriggerDead ignores hits and UpdateGame stops firing.
	/// </summary>
	public bool			isRush = false;
	public Transform	rushEffect = null;

	public Transform	Boom = null;

	/// <summary>
	/// These are the sphere collider radii that SetRushMode switches between. The rush radius is
	/// three times the normal one by default.
	/// </summary>
	public float		sphereNormal = 0.6f;
	public float		sphereRush = 1.8f;

	public Transform	coinGather = null;
	public GameObject	coinEffect = null;

	public GameObject	panelObj = null;


	public bool			isChange = false;
	public Vector3		outVector;
	/// <summary>
	/// UpdateOut advances this timer, and once it exceeds outCheckTime it destroys the player.
	/// </summary>
	public float		outNowTime = 0;
	public float		outCheckTime = 1.0f;
	public Vector3		changePos;
	/// <summary>
	/// Set once the Change or Reborn entry slide reaches z = 0; from then on, that state moves and
	/// fires.
	/// </summary>
	public bool			isChangeFinish = false;

	/// <summary>
	/// Holds one flag per bonus box letter. GetBonus and CheckBonus index 0 to 4, so the array
	/// needs at least five entries.
	/// </summary>
	public bool[]		bonusCheck;

	/// <summary>
	/// shieldCount is the number of lethal hits that will still be absorbed. CheckShield rebuilds
	/// both counts from scratch.
	/// </summary>
	public int			shieldCount;
	public int			presentCount;

	public GameObject	shieldEffect;

	public GameObject	coolTimePanel;

	public GameObject	recordManager;

	public GameObject	soundManager;
	public AudioClip	deathSound;
	public AudioClip	rushSound;
	public AudioClip	magnetSound;

	public bool			isMove = false;
	public bool			isMoveTo = false;
	public bool			isMoveToLeft = false;

	/// <summary>
	/// Gates firing in UpdateGame. Awake sets it true for every action type, and SetBullet toggles
	/// it afterwards.
	/// </summary>
	public bool			isBullet = false;

	public GameObject[]	bulletObject;   // 일반 타입 총알 프리팹

	public float		msBulletRespawnTime = 0.5f;
	public float		msBulletRespawnInc = 0.08f;
	public int			msShotCount = 1;

	public GameObject[] msBulletObject; // 일반 타입 총알 프리팹
	public Transform[]	msBulletPoints; // 일반 발사시 총알 생성되는 지점
	public int			msBulletDamage;

	/// <summary>
	/// Repeats the field initializer defaults. Unity applies serialized inspector values after
	/// construction, so those values replace these.
	/// </summary>
	public Player ()
	{
		left_max = 6.5f;
		right_max = -6.5f;

		leftButtonRect = new Rect (0, 20, 390, 190);
		rightButtonRect = new Rect (410, 20, 800, 190);

		touchMoveIndex = -1;

		touchLeftIndex = -1;
		touchRightIndex = -1;
		touchLastIndex = -1;

		bulletRespawnTime = 0.5f;
		bulletRespawnInc = 0.08f;
		shotCount = 1;

		itemType = 0;

		sphereNormal = 0.6f;
		sphereRush = 1.8f;

		outCheckTime = 1.0f;

		msBulletRespawnTime = 0.5f;
		msBulletRespawnInc = 0.08f;
		msShotCount = 1;
	}

	public virtual void Awake ()
	{
		// Only Lobby and Game have awake hooks; the other states just fall through to enabling
		// bullets.
		switch (playerActionType) {
		case ePlayerActionType.Lobby:
			AwakeLobby ();
			break;
		case ePlayerActionType.Game:
			AwakeGame ();
			break;
		default:
			break;
		}

		isBullet = true;
	}

	public virtual void AwakeLobby ()
	{
	}

	public virtual void AwakeGame ()
	{
	}

	// Use this for initialization
	public virtual void Start ()
	{
		// The Out state has no start hook because it is only entered at runtime through
		// ChangePlayer.
		switch (playerActionType) {
		case ePlayerActionType.Lobby:
			StartLobby ();
			break;
		case ePlayerActionType.Game:
			StartGame ();
			break;
		case ePlayerActionType.Change:
			StartChange ();
			break;
		case ePlayerActionType.Reborn:
			StartReborn ();
			break;
		default:
			break;
		}
	}

	public virtual void StartLobby ()
	{
		StartLobbyAnimation ();
	}

	public virtual void StartGame ()
	{
		Init ();
	}

	public virtual void Init ()
	{
		// The order matters. LinkPlayer messages the gameManager that InitPlayer finds, and
		// InitSpecialAbility reads maxShotTime and PlayerSpecialAbility, which InitBullet sets.
		// AdjustMoveButtonRect also scales the rects in place, so each extra Init call multiplies
		// them again.
		AdjustMoveButtonRect ();
		InitPlayer ();
		InitBullet ();
		// For a Witch, maxShotTime grows by a percentage. For example, with MaxShotTime 10 and
		// PlayerSpecialAbility 30, it becomes 10 + 10 * 30 * 0.01 = 13 seconds. An Elf only
		// messages coinGather, and the other types change nothing here.
		InitSpecialAbility ();
		LinkPlayer ();

		CheckShield ();
	}

	public virtual void StartChange ()
	{
		Init ();
		model.animation.CrossFade ("run_attack", 0.1f);

		// The collider stays off during the entry slide so that nothing can hit the player;
		// ChangeFinish turns it back on.
		SphereCollider col = (SphereCollider)GetComponent (typeof(SphereCollider));
		if (col != null) {
			col.enabled = false;
		}
	}

	public virtual void StartReborn ()
	{
		Init ();
		model.animation.CrossFade ("run_attack", 0.1f);

		SphereCollider col = (SphereCollider)GetComponent (typeof(SphereCollider));
		if (col != null) {
			col.enabled = false;
		}
	}

	public virtual void SetActionType (ePlayerActionType actionType)
	{
		playerActionType = actionType;
	}

	public virtual void SetCoolTime (float time)
	{
		// Forwards the time to the cooltime panel's StartTime handler.
		coolTimePanel.SendMessage ("StartTime", time);
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		switch (playerActionType) {
		case ePlayerActionType.Lobby:
			UpdateLobby ();
			break;
		case ePlayerActionType.Game:
			UpdateGame ();
			break;
		case ePlayerActionType.Out:
			UpdateOut ();
			break;
		case ePlayerActionType.Change:
			UpdateChange ();
			break;
		case ePlayerActionType.Reborn:
			UpdateReborn ();
			break;
		default:
			break;
		}
	}

	public virtual void UpdateLobby ()
	{
		UpdateLobbyAnimation ();
	}

	public virtual void UpdateGame ()
	{
		// GameSceneType is a bit field. A set pause or death bit stops both movement and firing
		// for this frame.
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) {
			return;
		}

		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH) {
			return;
		}

		UpdatePlayerMove ();

		// Movement runs before firing, and firing is skipped during rush.
		if (isRush == false && isBullet) {
			UpdatePlayerBullet ();
		}
	}

	/// <summary>
	/// The timer only advances while the game is unpaused. After outCheckTime, which is 1 second by
	/// default, this method spawns the Fang_A and Boom effects, destroys every object tagged
	/// ObstacleIndicator, and destroys the player itself.
	/// </summary>
	public virtual void UpdateOut ()
	{
		// 일시정지 확인
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) {
			return;
		}
		// Switches to the looping lose00_1 clip once lose00_0, started by ChangePlayer, has
		// finished.
		if (!model.animation.IsPlaying ("lose00_0")) {
			model.animation.CrossFade ("lose00_1");
		}
		if (outNowTime > outCheckTime) {
			Transform temp = (Transform)Instantiate (Fang_A, transform.position, Quaternion.identity);
			temp.gameObject.SetActive (true);
			Instantiate (Boom, transform.position, Quaternion.identity);
			
			GameObject[] tempArray;
			tempArray = null;
			tempArray = GameObject.FindGameObjectsWithTag ("ObstacleIndicator");
			
			foreach (GameObject tempObject in tempArray) {
				Destroy (tempObject);
			}
			Destroy (gameObject);
		}
		
		outNowTime += Time.deltaTime;
	}

	/// <summary>
	/// Slides the player toward z = 0 at 10 units per second, so starting from z = 20 takes about
	/// two seconds. On arrival it snaps z to exactly 0, notifies the game manager, spawns indicator
	/// 4 and starts a 4-second cooltime. After that it fires and moves every unpaused frame until
	/// ChangeFinish switches the state to Game; unlike UpdateGame, it does not check the death
	/// flag.
	/// </summary>
	public virtual void UpdateChange ()
	{
		// 일시정지 확인
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) {
			return;
		}

		// 이동이 끝나는지 확인
		if (isChangeFinish == false) {
			// 이동 종료 체크
			if (transform.position.z <= 0) {
				isChangeFinish = true;

				// 카운트 늦게 시작
				transform.position = new Vector3 (transform.position.x,
				                                transform.position.y,
				                                0);
				gameManager.SendMessage ("ChangeFinish");

				int num = 4;
				GameObject ob = (GameObject)Instantiate (playerIndicator,
				                                      transform.position,
				                                      Quaternion.identity);
				ob.SendMessage ("SetPlayerIndicator", num);

				coolTimePanel.SetActive (true);
				coolTimePanel.SendMessage ("StartTime", 4.0f);
			} else {
				transform.position = new Vector3 (transform.position.x,
				                                transform.position.y,
				                                transform.position.z - 10 * Time.deltaTime);
			}
		} else {
			UpdatePlayerBullet ();
			UpdatePlayerMove ();
		}
	}

	/// <summary>
	/// Runs the same entry slide as UpdateChange but spawns no indicator on arrival.
	/// </summary>
	public virtual void UpdateReborn ()
	{
		// 일시정지 확인
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE) {
			return;
		}
		
		// 이동이 끝나는지 확인
		if (isChangeFinish == false) {
			// 이동 종료 체크
			if (transform.position.z <= 0) {
				isChangeFinish = true;

				// 카운트 늦게 시작
				transform.position = new Vector3 (transform.position.x,
				                                  transform.position.y,
				                                  0);
				gameManager.SendMessage ("ChangeFinish");

				coolTimePanel.SetActive (true);
				coolTimePanel.SendMessage ("StartTime", 4.0f);
			} else {
				transform.position = new Vector3 (transform.position.x,
				                                  transform.position.y,
				                                  transform.position.z - 10 * Time.deltaTime);
			}
		} else {
			UpdatePlayerBullet ();
			UpdatePlayerMove ();
		}
	}

	/// <summary>
	/// Ends the Change or Reborn state by switching to Game and re-enabling the sphere collider
	/// that the start methods disabled.
	/// </summary>
	public virtual void ChangeFinish ()
	{
		playerActionType = ePlayerActionType.Game;
		
		SphereCollider col = (SphereCollider)GetComponent (typeof(SphereCollider));
		if (col != null) {
			col.enabled = true;
		}
	}

	/// <summary>
	/// Copies only the first bonusCheck.Length flags, so extra entries in a longer array are
	/// ignored. A shorter array is logged as an error and leaves bonusCheck unchanged.
	/// </summary>
	public virtual void RecieveBonus (bool[] flags)
	{
		// bonusCheck 와 길이가 다르면 오류
		int bonusNum = bonusCheck.Length;

		if (flags.Length < bonusNum) {
			Debug.LogError ("Player::RecieveBonus - flags is less range.");
		} else {
			for (int i = 0; i < bonusNum; ++i) {
				bonusCheck [i] = flags [i];
			}
		}
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// Enemy, Boss and Obstacle tags all count as a lethal hit. Coin contacts do nothing here.
		if (other.tag == "Enemy") {
			OnTriggerDead ();
		} else if (other.tag == "Boss") {
			OnTriggerDead ();
		} else if (other.tag == "Obstacle") {
			OnTriggerDead ();
		} else if (other.tag == "Coin") {
			// pass
		} else if (other.tag == "Item") {
			// 부활 or 체인지 시 아이템 획득 X
			if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) != GameSceneInfo.GST_DEATH) {
				GetItem ();
			}
		} else if (other.tag == "BonusBox") {
			// 부활 or 체인지 시 보너스 박스 획득 X
			if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) != GameSceneInfo.GST_DEATH ||
			    (GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT) != GameSceneInfo.GST_EVENT) {
				GetBonus (other);
			}
		}
	}

	/// <summary>
	/// Checks in order: rush ignores the hit, a shield absorbs it, and otherwise the hit is a
	/// defeat. Using the last shield hides the shield effect and tells the manager the passive
	/// shield is gone. A defeat does not change playerActionType here; in both cases the current
	/// bonus flags go to the manager. The tutorial path adds a fail count of 10 and does not open
	/// the restart panel or play the death sound.
	/// </summary>
	public virtual void OnTriggerDead ()
	{
		if (isRush == true) {
			// pass
		} else if (shieldCount > 0) {
			// 쉴드가 있을 때 한번 방어
			shieldCount--;
			if (shieldCount <= 0) {
				shieldEffect.SetActive (false);
				gameManager.SendMessage ("SetPassiveShield", false);
			}
		} else {
			// 튜토리얼 실패 시 메인으로
			if (MyInfo.gUserInfo.mTutorial == true) {
				gameManager.SendMessage ("AddFailCount", 10);
				gameManager.SendMessage ("KeepBonus", bonusCheck);
			} else {
				// 패배시 리스타트 창
				gameManager.SendMessage ("OpenReStartPanel");
				gameManager.SendMessage ("KeepBonus", bonusCheck);
				soundManager.SendMessage ("PlaySoundEffect", deathSound);
			}
		}
	}

	// 실질적인 플레이어 사망
	public virtual void PlayerDead ()
	{
		// Crossfades into lose00_0 and queues lose00_1 to follow it with a 0.1-second fade.
		model.animation.CrossFade ("lose00_0");
		model.animation.CrossFadeQueued ("lose00_1", 0.1f);
	}

	public virtual void StartLobbyAnimation ()
	{
		string tempString = GetRandomLobbyAnimation ();
		// Plays the chosen clip at once, with no crossfade.
		model.animation.Play (tempString);
	}
	
	public virtual void UpdateLobbyAnimation ()
	{
		// 모션이 유휴상태인가?
		if (!model.animation.isPlaying) {
			string tempString = GetRandomLobbyAnimation ();
			model.animation.CrossFade (tempString, 0.1f);
		}
	}

	// 로비 랜덤 모션
	public virtual string GetRandomLobbyAnimation ()
	{
		// Random.Range with integer arguments returns a value from 0 to 99. Values 0 to 84 give
		// idle_A (85%), 85 to 94 give idle_B (10%), and 95 to 99 give idle_C (5%); for example, a
		// roll of 90 gives idle_B.
		int percent = Random.Range (0, 100);
		
		if (0 <= percent && percent < 85) {
			return "idle_A";
		} else if (85 <= percent && percent < 95) {
			return "idle_B";
		} else if (95 <= percent && percent <= 100) {
			return "idle_C";
		} else {
			return "idle_A";
		}
	}

	// 플레이어 게임 시작시 초기화 ////////
	// Move 및 Bullet 연동은 LinkPlayer 에서 진행
	public virtual void InitPlayer ()
	{
		// Resets the per-game movement state. It finds the managers by tag or name and only logs
		// an error if one is missing. nextPoint starts at 3 until a glide or SetMoveTo sets it.
		model.animation.Play ("run_attack");
		
		GameObject tempLeft = GameObject.Find ("PlayerLeft");
		if (tempLeft != null) {
			left_max = tempLeft.transform.position.x;
		}
		
		GameObject tempRight = GameObject.Find ("PlayerRight");
		if (tempRight != null) {
			right_max = tempRight.transform.position.x;
		}
		
		if (coinGather == null || coinEffect == null) {
			Debug.LogError ("Player::InitPlayer - coinGather, coinEffect is null.");
		}
		
		gameManager = GameObject.FindGameObjectWithTag ("GameManager");
		if (gameManager == null) {
			Debug.LogError ("Player::InitPlayer - gameManager is null.");
		}

		recordManager = GameObject.Find ("RecordManager");
		if (recordManager == null) {
			Debug.LogError ("Player::InitPlayer - recordManager is null.");
		}

		soundManager = GameObject.Find ("SoundManager");
		if (soundManager == null) {
			Debug.LogError ("Player::InitPlayer - soundManager is null.");
		}
		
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
	
	// 이동 버튼 사이즈 보정
	public virtual void AdjustMoveButtonRect ()
	{
		// Converts the integer screen size to a float scale factor against the 800x480 reference.
		// For example, on a 1600x960 screen both ratios are 2, so the left rect's x range 0 to 390
		// becomes 0 to 780 and its y range 20 to 210 becomes 40 to 420.
		float widthRatio = float.Parse (Screen.width.ToString ()) / 800.0f;
		float heightRatio = float.Parse (Screen.height.ToString ()) / 480.0f;
		
		leftButtonRect.xMin = leftButtonRect.xMin * widthRatio;
		leftButtonRect.xMax = leftButtonRect.xMax * widthRatio;
		
		leftButtonRect.yMin = leftButtonRect.yMin * heightRatio;
		leftButtonRect.yMax = leftButtonRect.yMax * heightRatio;
		
		rightButtonRect.xMin = rightButtonRect.xMin * widthRatio;
		rightButtonRect.xMax = rightButtonRect.xMax * widthRatio;
		
		rightButtonRect.yMin = rightButtonRect.yMin * heightRatio;
		rightButtonRect.yMax = rightButtonRect.yMax * heightRatio;
	}

	// 플레이어 이동 관리
	public virtual void UpdatePlayerMove ()
	{
		// 안드로이드 or iOS
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer) {
			// On Android and iOS, the direction-key option selects button mode. Otherwise drag
			// mode reads only the first touch's Moved delta, and a larger sensitivity shrinks the
			// divisor. For example, with sensitivity 5 the divisor is 40 - 15 = 25, so a 50-pixel
			// swipe to the right moves x by -2.
			if (MyInfo.gGameOptionInfo.mDirectionKey == true) {
				// 키조작 모드
				UpdatePlayerMoveButton ();
			} else {
				// 드래그 모드
				if (Input.touchCount > 0) {
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						touchDeltaPosition = Input.GetTouch (0).deltaPosition;
						
						deltaSub = 40 - MyInfo.gGameOptionInfo.mSensitivity * 3;
						
						transform.position = new Vector3 ((transform.position.x + -touchDeltaPosition.x / deltaSub),
						                                transform.position.y,
						                                transform.position.z);
					}
				}
				
				Debug.Log ("x:" + touchDeltaPosition.x + " delta: " + deltaSub + " result: " + (-touchDeltaPosition.x / deltaSub));
			}
			
			// 박스 범위에서 빠져나가지 않도록 체크
			if (transform.position.x >= left_max) {
				transform.position = new Vector3 (left_max,
				                                transform.position.y,
				                                transform.position.z);
			}
			
			if (transform.position.x <= right_max) {
				transform.position = new Vector3 (right_max,
				                                transform.position.y,
				                                transform.position.z);
			}
		} else {
			// 마우스 작동시 체크
			if (Input.GetMouseButtonDown (0)) {
				// On other platforms the mouse drives movement. The press frame only records a
				// baseline, and each held frame moves x by delta * sensitivity * 0.2 * deltaTime.
				// For example, with sensitivity 5, a 100-pixel leftward move and a frame time of
				// 0.02, x grows by 2.
				v3_prev = Input.mousePosition;
				v3_now = v3_prev;
				v3_delta.Set (0, 0, 0);
			} else if (Input.GetMouseButtonUp (0)) {
				v3_delta.Set (0, 0, 0);
			} else if (Input.GetMouseButton (0)) {
				// 현재 프레임에서 변위량 계산
				v3_prev = v3_now;
				v3_now = Input.mousePosition;
				v3_delta = v3_prev - v3_now;
				
				deltaSub = MyInfo.gGameOptionInfo.mSensitivity * 0.2f;

				transform.position = new Vector3 ( (transform.position.x + v3_delta.x * deltaSub * Time.deltaTime), 
				                                  transform.position.y, 
				                                  transform.position.z);
			}
			
			// 박스 범위에서 빠져나가지 않도록 체크
			if (transform.position.x >= left_max) {
				transform.position = new Vector3 (left_max,
				                                transform.position.y,
				                                transform.position.z);
			}
			
			if (transform.position.x <= right_max) {
				transform.position = new Vector3 (right_max,
				                                transform.position.y,
				                                transform.position.z);
			}
		}
	}

	// 플레이어 이동 버튼
	public virtual void UpdatePlayerMoveButton ()
	{
		// Handles every active touch independently. Holding or sliding a finger inside its button
		// moves the character by sensitivity * 1.5 * deltaTime; for example, with sensitivity 5
		// and a frame time of 0.02, that is 0.15 per frame. Sliding a button finger outside its
		// rect stops the movement without releasing the button.
		bool flag = true;
		
		// 터치가 한 지점이라도 있으면
		if (Input.touchCount > 0) {
			// 터치 갯수만큼 for문 실행
			for(int i = 0; i < Input.touchCount; ++i)
			{
				nowTouch = Input.GetTouch (i);
				
				// A new touch clears any glide left from releasing a button. A touch that starts
				// inside a button rect becomes that button's finger, any other the swipe finger.
				if (nowTouch.phase == TouchPhase.Began) {
					// 좌우 방향 버튼 정보 변경
					isLeftMove = false;
					isRightMove = false;
					
					// 왼쪽 버튼을 터치 했을 때
					if (leftButtonRect.Contains (nowTouch.position) == flag) {
						touchLeftIndex = nowTouch.fingerId;
						touchLastIndex = nowTouch.fingerId;
					}
					// 오른쪽 버튼을 터치 했을 때
					else if (rightButtonRect.Contains (nowTouch.position) == flag) {
						touchRightIndex = nowTouch.fingerId;
						touchLastIndex = nowTouch.fingerId;
					}
					else {
						touchMoveIndex = nowTouch.fingerId;
					}
				} else if (nowTouch.phase == TouchPhase.Stationary) {
					// 왼쪽 버튼을 홀딩 했을 때
					if (nowTouch.fingerId == touchLeftIndex) {
						// 유효한 왼쪽 버튼인 지 체크
						if (nowTouch.fingerId == touchLastIndex) {
							transform.position = new Vector3 (transform.position.x + MyInfo.gGameOptionInfo.mSensitivity * moveLeftNow * Time.deltaTime,
							                                transform.position.y,
							                                transform.position.z);
						}
					}
					// 오른쪽 버튼을 홀딩 했을 때
					else if (nowTouch.fingerId == touchRightIndex) {
						// 유효한 오른쪽 버튼인 지 체크
						if (nowTouch.fingerId == touchLastIndex) {
							transform.position = new Vector3 (transform.position.x - MyInfo.gGameOptionInfo.mSensitivity * moveRightNow * Time.deltaTime,
							                                transform.position.y,
							                                transform.position.z);
						}
					}
				} else if (nowTouch.phase == TouchPhase.Moved) {
					// 화면을 드래그 했다
					if (nowTouch.fingerId == touchMoveIndex) {
						touchDeltaPosition = nowTouch.deltaPosition;
						
						deltaSub = 40 - MyInfo.gGameOptionInfo.mSensitivity * 3;
						
						transform.position = new Vector3 (transform.position.x + -touchDeltaPosition.x / deltaSub,
						                                transform.position.y,
						                                transform.position.z);
					}
					// 왼쪽 버튼을 드래그 했을 때
					else if (nowTouch.fingerId == touchLeftIndex) {
						// 유효한 왼쪽 버튼인 지 체크
						if(leftButtonRect.Contains (nowTouch.position) == flag){
							if (nowTouch.fingerId == touchLastIndex) {
								transform.position = new Vector3 (transform.position.x + MyInfo.gGameOptionInfo.mSensitivity * moveLeftNow * Time.deltaTime,
								                                transform.position.y,
								                                transform.position.z);
							}
						}
					}
					// 오른쪽 버튼을 드래그 했을 때
					else if (nowTouch.fingerId == touchRightIndex) {
						// 유효한 오른쪽 버튼인 지 체크
						if (rightButtonRect.Contains (nowTouch.position) == flag){
							if (nowTouch.fingerId == touchLastIndex) {
								transform.position = new Vector3 (transform.position.x - MyInfo.gGameOptionInfo.mSensitivity * moveRightNow * Time.deltaTime,
								                                transform.position.y,
								                                transform.position.z);
							}
						}
					}
				} else if (nowTouch.phase == TouchPhase.Ended ||
				           nowTouch.phase == TouchPhase.Canceled) {
					// Releasing one button while the other is still held hands control to that
					// other finger. Otherwise a glide starts toward the nearest stop in the move
					// direction. For example, with stops at -6, -3, 0, 3 and 6 and x at 1.2,
					// releasing left glides to 3 and releasing right glides to 0.
					if (nowTouch.fingerId == touchLeftIndex) {
						// 왼쪽 버튼을 떼어 낸경우 초기화
						touchLeftIndex = -1;
						
						isLeftMove = false;
						
						// 오른쪽 버튼을 누르고 있나ㅠ
						if (touchRightIndex >= 0) {
							touchLastIndex = touchRightIndex;
						} else {
							// 움직여 지기 시작할 지점 탐색
							int pointNum = -1;
							for (int j = 0;j < 5;++j) {
								if (transform.position.x < touchCheckPoint[j]) {
									nextPoint = touchCheckPoint [j];
									pointNum = j;
									break;
								}
							}
							
							if (pointNum >= 0) {
								isLeftMove = true;
							}
						}					
					} else if (nowTouch.fingerId == touchRightIndex) {
						// 오른쪽 버튼을 땠다
						touchRightIndex = -1;
						
						isRightMove = false;
						
						// 왼쪽 버튼을 누르고 있나ㅠ
						if (touchLeftIndex >= 0) {
							touchLastIndex = touchLeftIndex;
						} else {
							// 움직여 지기 시작할 지점 탐색
							int pointNum = -1;
							for (int j = 4;j >= 0;--j) {
								if (transform.position.x > touchCheckPoint [j]) {
									nextPoint = touchCheckPoint [j];
									pointNum = j;
									break;
								}
							}

							if (pointNum >= 0) {
								isRightMove = true;
							}
						}
					} else if (nowTouch.fingerId == touchMoveIndex) {
						// 스크린 조작을 중지 한다
						touchMoveIndex = -1;
					}
				}
			}
		} else {
			// 터치가 하나도 없다
			// 초기화!
			touchLeftIndex = -1;
			// These steps run only on frames with no touches at all: all finger ids are cleared,
			// and any pending glide advances until it reaches nextPoint or the movement bound.
			touchRightIndex = -1;
			touchMoveIndex = -1;
			touchLastIndex = -1;

			// 왼쪽 버튼을 땠음
			if (isLeftMove == flag) {
				// 움직이지 말아라
				if (transform.position.x >= nextPoint) {
					isLeftMove = false;
					transform.position = new Vector3 (nextPoint,
					                                transform.position.y,
					                                transform.position.z);
				} else {
					// 왼쪽 움직임 1
					if (transform.position.x >= left_max) {
						isLeftMove = false;
						transform.position = new Vector3 (left_max,
						                                transform.position.y,
						                                transform.position.z);
					} else {
						transform.position = new Vector3 (transform.position.x + MyInfo.gGameOptionInfo.mSensitivity * moveLeftNow * Time.deltaTime,
						                                transform.position.y,
						                                transform.position.z);
					}
				}
			}
			// 오른쪽 버튼을 땠어
			else if (isRightMove == flag) {
				// 움직이지 말아라
				if (transform.position.x <= nextPoint) {
					isRightMove = false;
					transform.position = new Vector3 (nextPoint,
					                                transform.position.y,
					                                transform.position.z);
				} else {
					// 오른쪽 움직임 1
					if (transform.position.x <= right_max) {
						isRightMove = false;
						transform.position = new Vector3 (right_max,
						                                transform.position.y,
						                                transform.position.z);
					} else {
						transform.position = new Vector3 (transform.position.x - MyInfo.gGameOptionInfo.mSensitivity * moveLeftNow * Time.deltaTime,
						                                transform.position.y,
						                                transform.position.z);
					}
				}
			}
		}
	}
	// 플레이어 이동 관리 ////////////////
	
	// 플레이어 총알 발사 관리
	public virtual void UpdatePlayerBullet ()
	{
		// Each time more than bulletRespawnTime accumulates, a burst starts, and the remainder
		// carries over. The first shot spawns in the same frame, and each later shot waits until
		// more than bulletRespawnInc has accumulated. For example, with settings of 0.5, 0.08 and
		// 3, one burst spawns prefab indexes 0, 1 and 2 roughly 0.08 seconds apart. A max shot
		// reverts to normal fire once its timer passes maxShotTime.
		bool flag = true;
		
		bulletNowTime += Time.deltaTime;
		
		// 기본 발사 시간 체크
		if (bulletNowTime > bulletRespawnTime) {
			isShot = true;
			bulletNowTime -= bulletRespawnTime;
		}
		
		// 총알 발사 지연시간 체크
		if (isShot == flag) {
			// 처음에 두 발 동시에 나가기 위해
			if (nowShot == 0) {
				if (isMaxShot == flag) {
					Instantiate (maxBulletObject [nowShot], maxPoints [nowShot].transform.position, Quaternion.identity);
					Instantiate (maxBulletObject [nowShot], maxPoints [nowShot + 3].transform.position, Quaternion.identity);
				} else {
					Instantiate (normalBulletObject [nowShot], bulletPoints [nowShot].transform.position, bulletPoints [nowShot].transform.rotation);
				}
				nowShot++;
			}
			
			// 사이 시간 체크
			if (bulletNowSubTime > bulletRespawnInc) {
				bulletNowSubTime -= bulletRespawnInc;
				
				if (isMaxShot == flag) {
					Instantiate (maxBulletObject [nowShot], maxPoints [nowShot].transform.position, Quaternion.identity);
					Instantiate (maxBulletObject [nowShot], maxPoints [nowShot + 3].transform.position, Quaternion.identity);
				} else {
					Instantiate (normalBulletObject [nowShot], bulletPoints [nowShot].transform.position, bulletPoints [nowShot].transform.rotation);
				}
				nowShot++;
			}
			
			// 발사 체크
			if (nowShot >= shotCount) {
				isShot = false;
				nowShot = 0;
				bulletNowSubTime = 0;
			} else {
				bulletNowSubTime += Time.deltaTime;
			}
		}
		
		// 맥스 발사 시간 체크
		if (isMaxShot == flag) {
			if (nowMaxShotTime > maxShotTime) {
				MaxShot (false);
			}
			nowMaxShotTime += Time.deltaTime;
		}
	}

	// 매니저들과 플레이어 연동
	public virtual void LinkPlayer ()
	{
		// Sends SetPlayer to every Friend-tagged object, to the game manager and to the object
		// named ItemManager. It needs the gameManager that InitPlayer looks up.
		GameObject[] tempArray = null;
		tempArray = GameObject.FindGameObjectsWithTag ("Friend");
		foreach (GameObject temp in tempArray) {
			if (temp != null) {
				temp.SendMessage ("SetPlayer", gameObject);
			}
		}
		gameManager.SendMessage ("SetPlayer", gameObject);

		GameObject tempObj = null;
		tempObj = GameObject.Find ("ItemManager");
		if (tempObj != null) {
			tempObj.SendMessage ("SetPlayer", gameObject);
		} else {
			Debug.LogError ("Player::LinkPlayer - Do not find ItemManager.");
		}
	}

	// 무기 타입에 따른 총알별 효과 설정해주기
	public virtual void InitBullet ()
	{
		// Resets the burst and max-shot timers before loading new stats. The level is the
		// inventory count for this player type, raised to at least 1 and capped at the type's max
		// level; for example, a count of 0 gives level 1. If the max-level table has no row for
		// this type, maxLevel stays 1.
		isShot = false;
		bulletNowTime = 0;
		bulletNowSubTime = 0;
		nowShot = 0;

		isMaxShot = false;
		nowMaxShotTime = 0;
		maxShotTime = GameSceneInfo.MaxShotTime;
		
		// 레벨 가져오기
		int level = MyInfo.gCharInventory.GetItemCnt ((int)playerType);
		int maxLevel = 1;
		
		if (GameSceneInfo.BulletInfoTable == null ||
		   GameSceneInfo.BulletInfoTable.Length <= 0 ||
		   GameSceneInfo.BulletMaxLevelTable == null ||
		   GameSceneInfo.BulletMaxLevelTable.Length <= 0) {
			Debug.LogError ("Player::InitBullet - BulletInfoTable or BulletLevelMaxTable is null");
		}

		if (level <= 0) {
			level = 1;
		}
		
		int tableNum = GameSceneInfo.BulletMaxLevelTable.Length;
		for (int i=0; i<tableNum; ++i) {
			if (GameSceneInfo.BulletMaxLevelTable [i].playerType == (int)playerType) {
				// 최고 레벨 초기화
				if (level > GameSceneInfo.BulletMaxLevelTable [i].maxLevel) {
					level = GameSceneInfo.BulletMaxLevelTable [i].maxLevel;
				}
				maxLevel = GameSceneInfo.BulletMaxLevelTable [i].maxLevel;
			}
		}
		
		// 현재 레벨에 맞는 효과치 가져오기
		BulletInfo tempBulletInfo = null;
		tableNum = GameSceneInfo.BulletInfoTable.Length;
		for (int i=0; i<tableNum; ++i) {
			if (GameSceneInfo.BulletInfoTable [i].playerType == (int)playerType &&
			   GameSceneInfo.BulletInfoTable [i].level == level) {
				tempBulletInfo = GameSceneInfo.BulletInfoTable [i];
				break;
			}
		}
		
		if (tempBulletInfo == null) {
			Debug.LogError ("Player::InitBullet - Do not exist BulletInfo");
		} else {
			// Publishes this level's ability, damage and shot delay to the shared GameSceneInfo
			// values, and keeps a normal copy for MaxShot.
			GameSceneInfo.PlayerSpecialAbility = tempBulletInfo.specialAbility;
			GameSceneInfo.BulletDamage = tempBulletInfo.damage;
			GameSceneInfo.PanelShotDelay = tempBulletInfo.timeNormal;

			bulletRespawnTime = tempBulletInfo.timeNormal;
			bulletRespawnInc = tempBulletInfo.timeInter;
			shotCount = tempBulletInfo.shotCount;

			normalShotDamage = tempBulletInfo.damage;
			normalBulletRespawnTime = tempBulletInfo.timeNormal;
			normalBulletRespawnInc = tempBulletInfo.timeInter;
			normalShotCount = tempBulletInfo.shotCount;
			
			tableNum = bulletTypes.Length;
			int num = 0;
			for (int i=0; i<shotCount; ++i) {
				for (int j=0; j<tableNum; ++j) {
					// 총 갯수 만큼
					if (bulletTypes [j].name.Contains (tempBulletInfo.bulletName [i])) {
						normalBulletObject [num] = bulletTypes [j];
						
						Bullet scriptBullet = null;
						scriptBullet = (Bullet)normalBulletObject [num].GetComponent (typeof(Bullet));
						if (scriptBullet != null) {
							scriptBullet.bulletSpeed = tempBulletInfo.speed;
						} else {
							Debug.LogError ("Player::InitBullet - scriptBullet is null.");
						}
						
						normalBulletObject [num].transform.localScale = new Vector3 (tempBulletInfo.scale,
						                                                             normalBulletObject [num].transform.localScale.y,
						                                                             normalBulletObject [num].transform.localScale.z);
						normalBulletObject [num].transform.localScale = new Vector3 (normalBulletObject [num].transform.localScale.x,
						                                                             tempBulletInfo.scale,
						                                                             normalBulletObject [num].transform.localScale.z);
						normalBulletObject [num].transform.localScale = new Vector3 (normalBulletObject [num].transform.localScale.x,
						                                                             normalBulletObject [num].transform.localScale.y,
						                                                             tempBulletInfo.scale);
						num++;
					}
				}
			}
			if (num > shotCount) {
				Debug.LogError ("Player::Bullet - Too many BulletTypes");
			}
			
			// 최대 총알까지 레벨이 되어있으면
			if (level == maxLevel) {
				maxShotDamage = tempBulletInfo.damage;
				maxBulletRespawnTime = tempBulletInfo.timeNormal;
				maxBulletRespawnInc = tempBulletInfo.timeInter;
				maxShotCount = tempBulletInfo.shotCount;
				
				tableNum = normalBulletObject.Length;
				for (int i=0; i<tableNum; ++i) {
					maxBulletObject [i] = normalBulletObject [i];
				}
			} else {
				// 현재 총알 보다 상위 레벨 맥스 총알로 셋팅
				BulletInfo tempMaxBulletInfo = null;
				tableNum = GameSceneInfo.BulletInfoTable.Length;
				for (int i=0; i<tableNum; ++i) {
					if (GameSceneInfo.BulletInfoTable [i].playerType == (int)playerType && 
					   GameSceneInfo.BulletInfoTable [i].level == maxLevel) {
						tempMaxBulletInfo = GameSceneInfo.BulletInfoTable [i];
						break;
					}
				}
				
				if (tempMaxBulletInfo == null) {
					Debug.LogError ("Player::InitBullet - Do not exist Max BulletInfo");
				} else
				{
					maxShotDamage = tempMaxBulletInfo.damage;
					maxBulletRespawnTime = tempMaxBulletInfo.timeNormal;
					maxBulletRespawnInc = tempMaxBulletInfo.timeInter;
					maxShotCount = tempMaxBulletInfo.shotCount;
					
					tableNum = bulletTypes.Length;
					num = 0;
					for (int i=0; i<maxShotCount; ++i) {
						for (int j=0; j<tableNum; ++j) {
							// 총 갯수 만큼
							if (bulletTypes [j].name.Contains (tempMaxBulletInfo.bulletName [i])) {
								maxBulletObject [num] = bulletTypes [j];
								
								Bullet scriptMaxBullet = null;
								scriptMaxBullet = (Bullet)maxBulletObject [num].GetComponent (typeof(Bullet));
								if (scriptMaxBullet != null) {
									scriptMaxBullet.bulletSpeed = tempMaxBulletInfo.speed;
								} else {
									Debug.LogError ("Player::InitBullet - scriptMaxBullet is null.");
								}
								
								maxBulletObject [num].transform.localScale = new Vector3 (tempMaxBulletInfo.scale,
								                                                          maxBulletObject [num].transform.localScale.y,
								                                                          maxBulletObject [num].transform.localScale.z);
								maxBulletObject [num].transform.localScale = new Vector3 (maxBulletObject [num].transform.localScale.x,
								                                                          tempMaxBulletInfo.scale,
								                                                          maxBulletObject [num].transform.localScale.z);
								maxBulletObject [num].transform.localScale = new Vector3 (maxBulletObject [num].transform.localScale.x,
								                                                          maxBulletObject [num].transform.localScale.y,
								                                                          tempMaxBulletInfo.scale);
								num++;
							}
						}
					}
					if (num > maxShotCount) {
						Debug.LogError ("Player::Bullet - Too many Max BulletTypes");
					}
				}
			}
		}
	}

	// 맥스 샷 변경
	public virtual void MaxShot (bool flag)
	{
		// Clears the burst and timer state, so a burst cannot carry over between the two stat
		// sets. It then swaps the max or the normal stats into the active fields and republishes
		// damage and panel delay to GameSceneInfo.
		bool mFlag = true;
	
		isMaxShot = flag;
		
		nowMaxShotTime = 0;
		
		isShot = false;
		bulletNowTime = 0;
		bulletNowSubTime = 0;
		nowShot = 0;
		
		if (flag == mFlag) {
			bulletRespawnTime = maxBulletRespawnTime;
			bulletRespawnInc = maxBulletRespawnInc;
			shotCount = maxShotCount;
			
			GameSceneInfo.BulletDamage = maxShotDamage;
			GameSceneInfo.PanelShotDelay = maxBulletRespawnTime;
		} else {
			bulletRespawnTime = normalBulletRespawnTime;
			bulletRespawnInc = normalBulletRespawnInc;
			shotCount = normalShotCount;
			
			GameSceneInfo.BulletDamage = normalShotDamage;
			GameSceneInfo.PanelShotDelay = normalBulletRespawnTime;
		}
	}

	// 캐릭터별 다른 스킬 초기화 해주기
	public virtual void InitSpecialAbility ()
	{
		// 히어로
		if (playerType == ePlayerType.Normal) {
			// 스킬 없음
		}
		// 토끼
		else if (playerType == ePlayerType.Rabbit) {
			// 스킬 없음
		}
		// 엘프
		else if (playerType == ePlayerType.Elf) {
			// 코인 획득 범위 넓힘
			coinGather.SendMessage ("SetSphereSize");
		} 
		// 마녀
		else if (playerType == ePlayerType.Witch) {
			// 맥스 샷 유지시간 증가
			maxShotTime += GameSceneInfo.MaxShotTime * GameSceneInfo.PlayerSpecialAbility * 0.01f;
		} 
		// 공주
		else if (playerType == ePlayerType.Princess) {
			// 보너스 획득 시 패시브 쉴드 획득
		}
	}

	// 아이템 획득 - 0: 러시, 1: 패널, 2: 매그넷
	public virtual void GetItem ()
	{
		// In event mode, an item type of 0 is rerolled. Random.Range(0, 20) returns a value from 0
		// to 19, so 11 to 19 (9 chances in 20) give the panel and the rest give the magnet.
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_EVENT) == GameSceneInfo.GST_EVENT && itemType == 0) {
			if (Random.Range (0, 20) > 10) {
				itemType = 1;
			} else {
				itemType = 2;
			}
		} 
		
		switch (itemType) {
		case 0:
			GetItemRush ();
			break;
		case 1:
			GetItemPanel ();
			break;
		case 2:
			GetItemMagnet ();
			break;
		default:
			Debug.LogError ("Player::GetItem - Do not exist ItemBoxType.");
			break;
		}
		
		// Advances the item type by 1 or 2 and wraps it modulo 3, so the next item always differs
		// from this one. For example, 2 + 2 = 4 wraps to 1.
		if (Random.Range (0, 20) > 10) {
			itemType++;
		} else {
			itemType += 2;
		}
		itemType %= 3;
	}

	// 러시 아이템 획득
	public virtual void GetItemRush ()
	{
		// Only asks the game manager to change state. The rush itself starts when SetRushMode is
		// called.
		gameManager.SendMessage ("ChangeState", GameSceneInfo.GST_RUSH);
	}

	// 러시 아이템 발동
	public virtual void SetRushMode (int num)
	{
		// A num of 0 ends rush and any other value starts it. Starting rush doubles the run
		// animation speed, enlarges the collider from sphereNormal to sphereRush, spawns indicator
		// 0 and plays the rush sound. It requires a SphereCollider on this object.
		SphereCollider tempCollider = null;
		tempCollider = (SphereCollider)GetComponent (typeof(SphereCollider));
		
		// Rush 모드 전환
		if (num == 0) {
			isRush = false;

			rushEffect.gameObject.SetActive (false);

			model.animation ["run_attack"].speed = 1;
			model.animation.CrossFade ("run_attack");
			
			tempCollider.radius = sphereNormal;
		} else {
			isRush = true;
			
			rushEffect.gameObject.SetActive (true);
			Fang_A.gameObject.SetActive (true);
			
			model.animation ["run_attack"].speed = 2;
			model.animation.CrossFade ("run_attack");
			
			tempCollider.radius = sphereRush;

			int tempNum = 0;
			GameObject ob = (GameObject)Instantiate (playerIndicator,
			                                      transform.position,
			                                      Quaternion.identity);
			ob.SendMessage ("SetPlayerIndicator", tempNum);

			soundManager.SendMessage ("PlaySoundEffect", rushSound);
		}
	}

	// 어떠한 장애물을 뚫었을 때 파티클 효과
	public virtual void AttackBoom ()
	{
		// Shows the Fang_A effect and spawns a Boom effect at the player's position.
		Fang_A.gameObject.SetActive (true);
		Instantiate (Boom, transform.position, Quaternion.identity);
	}

	// 패널 아이템 획득
	public virtual void GetItemPanel ()
	{
		// 패널 이펙트가 없을 때만
		Transform tempPanel = transform.FindChild ("Panel(Clone)");
		
		// The check looks only for a child of this transform named Panel(Clone). The panel created
		// here is instantiated unparented, facing backwards.
		if (tempPanel == null) {
			int temNum = 2;
			GameObject ob = (GameObject)Instantiate (playerIndicator,
			                                      transform.position,
			                                      Quaternion.identity);
			ob.SendMessage ("SetPlayerIndicator", temNum);
			Instantiate (panelObj, transform.position, Quaternion.Euler (0, 180, 0));
		}
	}

	// 총알 설정
	public virtual void RequestBulletObj (GameObject sender)
	{
		// Replies to the sender with the first normal bullet object, as set up by InitBullet.
		if (sender != null && normalBulletObject [0] != null) {
			sender.SendMessage ("SetBulletObj", normalBulletObject [0]);
		}
	}

	// 코인 매그넷 획득
	public virtual void GetItemMagnet ()
	{
		// Tells coinGather to start the magnet, spawns indicator 1 and plays the magnet sound.
		coinGather.SendMessage ("GetItemMagnet");

		int tempNum = 1;
		GameObject ob = (GameObject)Instantiate (playerIndicator, transform.position, Quaternion.identity);
		ob.SendMessage ("SetPlayerIndicator", tempNum);

		soundManager.SendMessage ("PlaySoundEffect", magnetSound);
	}

	/// <summary>
	/// Sets the flag for the collected letter box and reports the box type as an integer through
	/// BonusOn. Once all flags are true, it starts the bonus event and clears every flag, so a full
	/// set triggers the event only once.
	/// </summary>
	public virtual void GetBonus (Collider other)
	{
		bool flag = true;
		
		BonusBox tempBonus = (BonusBox)(other.GetComponent ("BonusBox"));
		int tempNum = (int)tempBonus.bonusBoxType;
		
		if (tempBonus != null) {
			switch (tempBonus.bonusBoxType) {
			case eBonusBoxType.BonusB:
				bonusCheck [0] = true;
				gameManager.SendMessage ("BonusOn", tempNum);
				break;
				
			case eBonusBoxType.BonusO:
				bonusCheck [1] = true;
				gameManager.SendMessage ("BonusOn", tempNum);
				break;
				
			case eBonusBoxType.BonusN:
				bonusCheck [2] = true;
				gameManager.SendMessage ("BonusOn", tempNum);
				break;
				
			case eBonusBoxType.BonusU:
				bonusCheck [3] = true;
				gameManager.SendMessage ("BonusOn", tempNum);
				break;
				
			case eBonusBoxType.BonusS:
				bonusCheck [4] = true;
				gameManager.SendMessage ("BonusOn", tempNum);
				break;
			}
			
			bool tempClearFlag = true;
			foreach (bool k in bonusCheck) {
				if (!k) {
					tempClearFlag = false;
				}
			}
			
			if (tempClearFlag == flag) {
				gameManager.SendMessage ("StartBonusEvent");
				ClearBonusFlag ();
			}
		}
	}

	/// <summary>
	/// Re-sends BonusOn for every flag already set, with flag i reported as i + 1. Because the if
	/// blocks are independent, several messages can go out in one call.
	/// </summary>
	public virtual void CheckBonus ()
	{
		bool flag = true;
		
		int tempNum = 0;
		
		if (bonusCheck [0] == flag) {
			tempNum = 1;
			gameManager.SendMessage ("BonusOn", tempNum);
		} if (bonusCheck [1] == flag) {
			tempNum = 2;
			gameManager.SendMessage ("BonusOn", tempNum);
		} if (bonusCheck [2] == flag) {
			tempNum = 3;
			gameManager.SendMessage ("BonusOn", tempNum);
		} if (bonusCheck [3] == flag) {
			tempNum = 4;
			gameManager.SendMessage ("BonusOn", tempNum);
		} if (bonusCheck [4] == flag) {
			tempNum = 5;
			gameManager.SendMessage ("BonusOn", tempNum);
		}
	}

	// 보너스 플래그 초기화
	public virtual void ClearBonusFlag ()
	{
		// Resets every bonus flag to false, whatever the array's length.
		for (int i = 0; i < bonusCheck.Length; ++i) {
			bonusCheck [i] = false;
		}
	}

	public virtual void ExplodeFang ()
	{
		// Shows the Fang_A effect without spawning anything.
		Fang_A.gameObject.SetActive (true);
	}

	public virtual void ChangePlayer ()
	{
		// Moves the player into the Out state. Restarting outNowTime gives UpdateOut its full
		// delay before the player is destroyed.
		playerActionType = ePlayerActionType.Out;

		outNowTime = 0;
		model.animation.CrossFade ("lose00_0", 0.1f);
	}

	public virtual void GetCoinEffect ()
	{
		// Spawns the coin effect 2.5 units above the player.
		Vector3 tempPos = transform.position;
		tempPos.y = tempPos.y + 2.5f;
		Instantiate (coinEffect, tempPos, Quaternion.identity);
	}

	/// <summary>
	/// Rebuilds the shield and present counts from zero, and only in Game mode, so a Change or
	/// Reborn start always leaves no shields and the effect hidden. For example, with SA_Shield 2
	/// and the passive shield on, the player starts with 3 absorbed hits.
	/// </summary>
	public virtual void CheckShield ()
	{
		bool flag = true;
		
		shieldCount = 0;
		presentCount = 0;
		
		if (playerActionType == ePlayerActionType.Game) {
			if (GameSceneInfo.SA_Shield > 0) {
				shieldCount += GameSceneInfo.SA_Shield;
			}
			if (GameSceneInfo.passiveShield == flag) {
				shieldCount++;
			}
			if (GameSceneInfo.passivePresent == flag) {
				presentCount++;
			}
		}
		
		if (shieldCount > 0) {
			shieldEffect.SetActive (true);
		} else {
			shieldEffect.SetActive (false);
		}
	}

	public virtual int GetShieldCount ()
	{
		return shieldCount;
	}

	public virtual int GetPresentCount ()
	{
		return presentCount;
	}

	public virtual void SetMove (bool flag)
	{
		isMove = flag;
		
		isMoveTo = false;
	}

	/// <summary>
	/// isMoveToLeft is true when the target x is larger, which matches left being the positive x
	/// direction here. The target shares nextPoint with the button glide.
	/// </summary>
	public virtual void SetMoveTo (float xPosition)
	{
		isMove = false;
		isMoveTo = true;
		
		if (xPosition > transform.position.x) {
			isMoveToLeft = true;
		} else {
			isMoveToLeft = false;
		}
		
		nextPoint = xPosition;
	}

	// 총알 관리
	public virtual void SetBullet (bool flag)
	{
		// Turns firing on or off; UpdateGame checks this flag every frame.
		isBullet = flag;
	}
}

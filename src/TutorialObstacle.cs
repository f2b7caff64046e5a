/*
 * Drives one obstacle in the tutorial scene. Each frame, unless the tutorial is paused, Update
 * picks a movement routine by obstacleType; each routine pushes the obstacle forward along its own
 * z axis and spins the model. The obstacle drops its warning indicator past one marker and is
 * destroyed with an effect past the check point. A rushing player, a bomb or a friend knocks it
 * away with physics, and it is destroyed outTime seconds later; bullets only add score. Awake must
 * find the named scene objects before any routine runs, since the routines use them without null
 * checks.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialObstacle : MonoBehaviour
{
	/// <summary>
	/// Picks the routine in Update: 1, 2, 3, 4, 6, 7 and 8 are handled, and any other value leaves
	/// the obstacle still. Awake resets it to 1, so SetObstacleType only takes effect when called
	/// after Awake.
	/// </summary>
	public int obstacleType;

	public GameObject indicator;

	public GameObject player;

	public int bulletPoint;

	public int killPoint;

	public float moveSpeedAdd;

	/// <summary>
	/// Degrees per second the model spins around its x axis; 1080 is three turns a second.
	/// </summary>
	public float rotaionSpeeed;

	public Transform model;

	public float obstacleHeight;

	public Transform checkPoint;

	public Transform hiddenPoint;

	public Transform curvePoint;

	public Transform delIndiPoint;

	/// <summary>
	/// Set by OutAwayDefault or OutAway; from then on every routine only counts down to
	/// destruction.
	/// </summary>
	public bool isOut;

	public float outTime;

	public Vector3 outDir;

	public float outPower;

	public bool indicatorCheck;

	public float nowTime;

	public GameObject effectHit;

	public GameObject effectDie;

	public GameObject obstacleUI;

	public GameObject tutorialManager;

	public bool hiddenPointCheck;

	public float startJumpPower;

	public float jumpInc;

	/// <summary>
	/// Current upward speed while bouncing. It drops by jumpInc every frame, not every second, so
	/// the arc's height depends on frame rate.
	/// </summary>
	public float jumpPower;

	public bool checkPlayer;

	public float curveValue;

	public bool isRandomLeft;

	public GameObject soundManager;

	public AudioClip warningSound;

	public AudioClip[] bulletHitSounds;

	public AudioClip[] deadSounds;

	public AudioClip[] rushSounds;

	public TutorialObstacle()
	{
		moveSpeedAdd = 25f;
		rotaionSpeeed = 1080f;
		obstacleHeight = 1.3f;
		outTime = 0.7f;
		startJumpPower = 8f;
		jumpInc = 0.4f;
	}

	public virtual void Awake()
	{
		GameObject obstacleManager = GameObject.Find("TutorialObstacleManager");
		checkPoint = obstacleManager.transform.Find("CheckPoint");
		hiddenPoint = obstacleManager.transform.Find("HiddenPoint");
		curvePoint = obstacleManager.transform.Find("CurvePoint");
		delIndiPoint = obstacleManager.transform.Find("DelIndiPoint");
		// Only logs; a missing point or model later throws inside Update.
		if (model == null || checkPoint == null || hiddenPoint == null || curvePoint == null || delIndiPoint == null)
		{
			Debug.LogError("TutorialObstacle::Awake() - model, checkPoint, hiddenPoint, curvePoint is null.");
		}
		player = GameObject.FindGameObjectWithTag("Player");
		if (player == null)
		{
			Debug.LogError("TutorialObstacle::Awake() - player is null.");
		}
		tutorialManager = GameObject.Find("TutorialManager");
		if (tutorialManager == null)
		{
			Debug.LogError("TutorialObstacle::Awake() - tutorialManager is null.");
		}
		soundManager = GameObject.Find("SoundManager");
		if (soundManager == null)
		{
			Debug.LogError("Obstacle::Awake() soundManager is NULL!");
		}
		// Knock-away direction, mostly up and toward world -z. For example, (0, 10, -6) scaled by
		// an outPower of 100 gives a force of (0, 1000, -600).
		outDir.x = UnityEngine.Random.Range(-3f, 3f);
		outDir.y = UnityEngine.Random.Range(8f, 12f);
		outDir.z = UnityEngine.Random.Range(-8f, -4f);
		outPower = UnityEngine.Random.Range(80f, 120f);
		nowTime = 0f;
		obstacleType = 1;
		hiddenPointCheck = false;
		checkPlayer = false;
		curveValue = 0f;
		jumpPower = startJumpPower;
	}

	public virtual void Start()
	{
		if (GameSceneInfo.UseVibrate)
		{
			Handheld.Vibrate();
		}
		soundManager.SendMessage("PlaySoundEffect", warningSound);
	}

	public virtual void Update()
	{
		if (TutorialManager.isPause)
		{
			return;
		}
		switch (obstacleType)
		{
		case 1:
			UpdateNormal();
			break;
		case 2:
			UpdateJump();
			break;
		case 3:
			UpdateCurveLeft();
			break;
		case 4:
			UpdateCurveRight();
			break;
		case 6:
			UpdateCurveRandom();
			break;
		case 8:
			UpdateTrack();
			break;
		case 7:
			UpdateBomb();
			break;
		}
	}

	private void MoveForward(float sideStep)
	{
		// Moves in local space, so after a LookAt the obstacle heads toward its new target.
		// sideStep is applied per frame and is not scaled by deltaTime.
		transform.Translate(sideStep, 0f, (JTool.DecryptFloat(GameSceneInfo.PlaySpeed) + moveSpeedAdd) * Time.deltaTime);
		model.transform.Rotate(rotaionSpeeed * Time.deltaTime, 0f, 0f);
	}

	private void Bounce()
	{
		Vector3 position = transform.position;
		position.y += jumpPower * Time.deltaTime;
		transform.position = position;
		jumpPower -= jumpInc;
		// The reset comes after the decrement. Starting from 8 and losing 0.4 per frame, the speed
		// turns negative after about 20 frames, then goes back to 8 once the obstacle sinks to
		// obstacleHeight.
		if (transform.position.y <= obstacleHeight)
		{
			jumpPower = startJumpPower;
		}
	}

	private void CheckIndicatorRemoval()
	{
		// indicatorCheck makes the removal happen only once.
		if (transform.position.z > delIndiPoint.position.z && !indicatorCheck)
		{
			indicatorCheck = true;
			if (indicator != null)
			{
				Destroy(indicator);
			}
		}
	}

	private void DestroyWithEffect()
	{
		Instantiate(effectDie, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	private bool PassedCheckPoint()
	{
		return transform.position.z > checkPoint.position.z;
	}

	private void UpdateOut()
	{
		// nowTime counts up only after the knock-out, from the 0 set in Awake.
		nowTime += Time.deltaTime;
		if (nowTime >= outTime)
		{
			PlayDeadSound();
			DestroyWithEffect();
		}
	}

	public virtual void UpdateNormal()
	{
		if (!isOut)
		{
			MoveForward(0f);
			CheckIndicatorRemoval();
			if (PassedCheckPoint())
			{
				// Of the routines, only this one reports a success to the tutorial manager.
				tutorialManager.SendMessage("AddSuccessCount", 1);
				DestroyWithEffect();
			}
		}
		else
		{
			UpdateOut();
		}
	}

	public virtual void UpdateJump()
	{
		if (!isOut)
		{
			MoveForward(0f);
			Bounce();
			CheckIndicatorRemoval();
			if (PassedCheckPoint())
			{
				DestroyWithEffect();
			}
		}
		else
		{
			UpdateOut();
		}
	}

	public virtual void UpdateJump2()
	{
		if (!isOut)
		{
			MoveForward(0f);
			Bounce();
			// Shows the indicator once, when the obstacle passes the hidden point, then removes it
			// at the usual marker.
			if (transform.position.z > hiddenPoint.position.z && !hiddenPointCheck)
			{
				hiddenPointCheck = true;
				if (indicator != null)
				{
					indicator.SendMessage("EnableIndicator");
				}
			}
			CheckIndicatorRemoval();
			if (PassedCheckPoint())
			{
				DestroyWithEffect();
			}
		}
		else
		{
			UpdateOut();
		}
	}

	/// <summary>
	/// Once past curvePoint, turns once to face the world point (targetX, obstacleHeight, 0) and
	/// from then drifts sideways by curve each frame. Left uses 0.11 toward x = 4, and right is the
	/// mirror.
	/// </summary>
	private void UpdateCurveFixed(float curve, float targetX)
	{
		if (!isOut)
		{
			MoveForward(curveValue);
			if (transform.position.z > curvePoint.position.z && !checkPlayer)
			{
				checkPlayer = true;
				curveValue = curve;
				Vector3 target = new Vector3(targetX, obstacleHeight, 0f);
				transform.LookAt(target);
				model.transform.LookAt(target);
			}
			CheckIndicatorRemoval();
			if (PassedCheckPoint())
			{
				DestroyWithEffect();
			}
		}
		else
		{
			UpdateOut();
		}
	}

	public virtual void UpdateCurveLeft()
	{
		UpdateCurveFixed(0.11f, 4f);
	}

	public virtual void UpdateCurveRight()
	{
		UpdateCurveFixed(-0.11f, -4f);
	}

	public virtual void UpdateCurveRandom()
	{
		if (!isOut)
		{
			MoveForward(curveValue);
			if (transform.position.z > curvePoint.position.z && !checkPlayer)
			{
				checkPlayer = true;
				// The side comes from SetRandomLeft. The aim is the player's position at that
				// moment, flattened to the obstacle's height.
				curveValue = isRandomLeft ? 0.12f : -0.12f;
				Vector3 target = player.transform.position;
				target.y = obstacleHeight;
				transform.LookAt(target);
				model.transform.LookAt(target);
			}
			CheckIndicatorRemoval();
			if (PassedCheckPoint())
			{
				DestroyWithEffect();
			}
		}
		else
		{
			UpdateOut();
		}
	}

	public virtual void SetRandomLeft(bool flag)
	{
		isRandomLeft = flag;
	}

	public virtual void UpdateTrack()
	{
		if (!isOut)
		{
			MoveForward(0f);
			CheckIndicatorRemoval();
			if (PassedCheckPoint())
			{
				DestroyWithEffect();
			}
		}
		else
		{
			UpdateOut();
		}
	}

	public virtual void UpdateBomb()
	{
		if (!isOut)
		{
			MoveForward(0f);
			CheckIndicatorRemoval();
			if (PassedCheckPoint())
			{
				DestroyWithEffect();
			}
		}
		else
		{
			UpdateOut();
		}
	}

	public virtual void SetObstacleType(int type)
	{
		obstacleType = type;
	}

	public virtual void SetIndicator(GameObject indi)
	{
		indicator = indi;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Touching the player knocks the obstacle away only while the player is rushing. Bullets
		// never knock it away; they only add bulletPoint and show the hit effect.
		if (other.tag == "Player")
		{
			Player hitPlayer = other.GetComponent<Player>();
			if (hitPlayer != null && hitPlayer.isRush)
			{
				OutAwayDefault();
				PlayRushHitSound();
			}
		}
		else if (other.tag == "Boom")
		{
			OutAwayDefault();
		}
		else if (other.tag == "Friend")
		{
			FriendDef friend = other.GetComponent<FriendDef>();
			if (friend != null)
			{
				OutAwayDefault();
			}
		}
		else if (other.tag == "Bullet" || other.tag == "FriendBullet")
		{
			Instantiate(effectHit, other.transform.position, Quaternion.identity);
			AddGameScore(bulletPoint, other.transform.position);
			PlayBulletHitSound();
		}
	}

	public virtual void OutAwayDefault()
	{
		isOut = true;
		// Turning off the trigger and kinematic mode hands the obstacle to physics, so the force
		// actually moves it.
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		rigidbody.AddForce(outDir * outPower);
		AddGameScore(killPoint);
		if (indicator != null)
		{
			Destroy(indicator);
		}
	}

	/// <summary>
	/// Unlike OutAwayDefault, uses the caller's force as given and adds no score.
	/// </summary>
	public virtual void OutAway(Vector3 dir)
	{
		isOut = true;
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		rigidbody.AddForce(dir);
		if (indicator != null)
		{
			Destroy(indicator);
		}
	}

	public virtual void AddGameScore(int point, Vector3 position)
	{
		AddGameScore(point);
		GameObject scoreUI = (GameObject)Instantiate(obstacleUI, position, Quaternion.identity);
		// Shows the gain as text, e.g. a point of 10 gives "+10".
		scoreUI.SendMessage("SetText", "+" + point);
	}

	public virtual void AddGameScore(int point)
	{
		// The score is kept encrypted, so it is decrypted, added to, and encrypted again.
		int score = JTool.DecryptInt(GameSceneInfo.PlayScore);
		score += point;
		GameSceneInfo.PlayScore = JTool.EncryptInt(score);
	}

	public virtual void PlayBulletHitSound()
	{
		if (soundManager == null)
		{
			return;
		}
		// Range(0, 4) yields 0 to 3, so index runs from -1 to 2. Clamping -1 to 0 gives index 0
		// half the time and 1 or 2 a quarter each; bulletHitSounds needs at least three clips.
		int index = UnityEngine.Random.Range(0, 4) - 1;
		if (index < 0)
		{
			index = 0;
		}
		if (index > 2)
		{
			index = 2;
		}
		soundManager.SendMessage("PlaySoundEffect", bulletHitSounds[index]);
	}

	public virtual void PlayDeadSound()
	{
		if (soundManager == null)
		{
			return;
		}
		// Range(0, 21) yields 0 to 20: the ten values 11 to 20 pick clip 0 and the eleven values 0
		// to 10 pick clip 1, so deadSounds needs at least two clips.
		int index = UnityEngine.Random.Range(0, 21) > 10 ? 0 : 1;
		soundManager.SendMessage("PlaySoundEffect", deadSounds[index]);
	}

	public virtual void PlayRushHitSound()
	{
		if (soundManager == null)
		{
			return;
		}
		int index = UnityEngine.Random.Range(0, 21) > 10 ? 0 : 1;
		soundManager.SendMessage("PlaySoundEffect", rushSounds[index]);
	}
}

/*
 * Drives a helper character that waits near a home point while a cooldown gauge fills, then jumps
 * to a spot beside and behind the player, follows the player sideways for a while, and jumps back
 * home. Update picks a per-type state handler, and each handler reads and changes the shared state
 * fields (defType, pastTime, jumpPower, moveInc). Enemy or obstacle hits use up defCount and then
 * force the jump home. Other code starts and ends events through StartEvent and FinishEvent. In
 * lobby mode the character only plays idle animations, and AdjustParts attaches equipment models
 * to named dummy bones for a given level.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FriendDef : MonoBehaviour
{
	public eFriendType FriendType;

	public int levelIndex;

	public int tableIndex;

	/// <summary>
	/// Seconds spent in the current state; the wait and defend states compare it against coolTime
	/// and actionTime.
	/// </summary>
	public float pastTime;

	public Transform model;

	public GameObject player;

	/// <summary>
	/// Starting vertical speed of each jump; jumpInc is subtracted from it every frame, so the arc
	/// lasts about startJumpPower / jumpInc * 2 + 1 frames.
	/// </summary>
	public float startJumpPower;

	public float jumpInc;

	public float jumpPower;

	public float moveLength;

	/// <summary>
	/// Forward distance moved per frame during a jump, chosen so the horizontal trip ends about
	/// when the arc lands.
	/// </summary>
	public float moveInc;

	public Vector3 defFindPos;

	/// <summary>
	/// Home position, captured in Start from the spawn point; wait states drift back to it and
	/// every return jump aims at it.
	/// </summary>
	public Vector3 defReturnPos;

	/// <summary>
	/// Decides which side of the player the character stands on: true adds offsetSide to the target
	/// x, false subtracts it.
	/// </summary>
	public bool isLeft;

	public Vector3 destPos;

	public float offsetSide;

	public float offsetFront;

	public Transform defHitEffect;

	public GameObject gaugePanel;

	public GameObject obstacleObject;

	/// <summary>
	/// Object that is enabled only while the character is standing beside the player and disabled
	/// on every way out of that state.
	/// </summary>
	public GameObject checkField;

	public eDefType defType;

	public float coolTime;

	/// <summary>
	/// Base cooldown from data; coolTime is derived from it in SetPlayer and SetScriptData.
	/// </summary>
	public float defCoolTime;

	public float actionTime;

	public float moveSpeed;

	public float defHP;

	public float defRange;

	/// <summary>
	/// Hits the character can absorb before it is forced home; refilled to defMaxCount on each
	/// landing back home.
	/// </summary>
	public int defCount;

	public int defMaxCount;

	public bool isLobby;

	public string[] idleName;

	public FriendDef()
	{
		startJumpPower = 30f;
		jumpInc = 2f;
		isLeft = true;
		offsetSide = 0.5f;
		offsetFront = 1.5f;
		coolTime = 5f;
		defCoolTime = 5f;
		actionTime = 5f;
		moveSpeed = 2f;
	}

	public virtual void Awake()
	{
		bool flag = true;
		if (model == null)
		{
			Debug.LogError("FriendDef::Awake() spawnPoint, model is null!");
		}
		int num = 0;
		// Idle clip names are gathered in two passes, one to count them and one to fill them,
		// because the array size must be known before filling.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(model.animation);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is AnimationState))
			{
				current = RuntimeServices.Coerce(current, typeof(AnimationState));
			}
			AnimationState animationState = (AnimationState)current;
			if (animationState.name.Contains("idle"))
			{
				num++;
			}
		}
		idleName = new string[num];
		num = 0;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(model.animation);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is AnimationState))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(AnimationState));
			}
			AnimationState animationState2 = (AnimationState)current2;
			if (animationState2.name.Contains("idle"))
			{
				idleName[num] = animationState2.name;
				UnityRuntimeServices.Update(enumerator2, animationState2);
				num++;
			}
		}
		// The cooldown gauge is only shown during gameplay, not in the lobby.
		if (isLobby == flag)
		{
			gaugePanel.SetActive(false);
		}
		else
		{
			gaugePanel.SetActive(true);
		}
		// Every instance starts waiting with one hit to absorb; SetScriptData can raise
		// defMaxCount and defCount from table data.
		defType = eDefType.Wait;
		defCount = 1;
		defMaxCount = 1;
		if (checkField != null)
		{
			checkField.SetActive(false);
		}
	}

	public virtual void Start()
	{
		if (!isLobby)
		{
			defReturnPos = transform.position;
			// A spawn at positive x sets isLeft, which places the target on the player's +x side;
			// a spawn at x <= 0 uses the -x side.
			if (!(transform.position.x <= 0f))
			{
				isLeft = true;
			}
			else
			{
				isLeft = false;
			}
			// Starting just short of the cooldown makes the first launch come about 0.5 seconds
			// after start; with coolTime 5 the gauge opens at 4.5 / 5 = 0.9.
			pastTime = coolTime - 0.5f;
			gaugePanel.SendMessage("SetGaugeNow", pastTime / coolTime);
		}
	}

	public virtual void Update()
	{
		bool flag = true;
		if (isLobby == flag)
		{
			UpdateFriendLobby();
			return;
		}
		// GameSceneType is a bit set; the character freezes whenever the pause or death bit is
		// set.
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE || (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)
		{
			return;
		}
		// Friend types not listed here get no per-frame behaviour.
		switch (FriendType)
		{
		case eFriendType.DefFarmer:
			UpdateFriendFarmer();
			break;
		case eFriendType.DefMonkey:
			UpdateFriendMonkey();
			break;
		case eFriendType.DefScare:
			UpdateFriendScare();
			break;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Hits are ignored while the rush bit is set, and they count whatever state the character
		// is in.
		if ((GameSceneInfo.GameSceneType & GameSceneInfo.GST_RUSH) != GameSceneInfo.GST_RUSH)
		{
			if (other.tag == "Enemy")
			{
				// Each hit uses one absorbable hit; the hit that arrives with defCount already 0
				// starts the jump home. With defMaxCount 1 the first hit drops the count to 0 and
				// the second sends the character back.
				if (defCount > 0)
				{
					defCount--;
				}
				else
				{
					pastTime = 0;
					defType = eDefType.Return;
					transform.LookAt(defReturnPos);
					jumpPower = startJumpPower;
					moveLength = (defReturnPos - transform.position).magnitude;
					// Worked example: home 6.2 units away with startJumpPower 30 and jumpInc 2
					// gives 6.2 / (30 / 2 * 2 + 1) = 6.2 / 31 = 0.2 units forward per frame.
					moveInc = moveLength / (startJumpPower / jumpInc * 2f + 1f);
					// defHitEffect is enabled to show the knock-back; nothing in this class turns
					// it off again.
					defHitEffect.gameObject.SetActive(true);
					if (checkField != null)
					{
						checkField.SetActive(false);
					}
				}
			}
			else if (other.tag == "Obstacle")
			{
				if (defCount > 0)
				{
					defCount--;
				}
				else
				{
					pastTime = 0;
					defType = eDefType.Return;
					transform.LookAt(defReturnPos);
					jumpPower = startJumpPower;
					moveLength = (defReturnPos - transform.position).magnitude;
					moveInc = moveLength / (startJumpPower / jumpInc * 2f + 1f);
					defHitEffect.gameObject.SetActive(true);
					if (checkField != null)
					{
						checkField.SetActive(false);
					}
				}
			}
		}
	}

	public virtual void SetPlayer(GameObject playerObj)
	{
		bool flag = true;
		if (playerObj == null)
		{
			Debug.LogError("SetPlayer() - playerObj is null.");
			return;
		}
		player = playerObj;
		// Cooldown is rebuilt from defCoolTime on every call, so the reductions below do not
		// stack. Example: defCoolTime 5 with a special ability of 20 gives 5 - 5 * 20 * 0.01 = 4,
		// and the passive halves that to 2.
		coolTime = defCoolTime;
		if (GameSceneInfo.PlayerType == ePlayerType.Princess)
		{
			coolTime -= defCoolTime * GameSceneInfo.PlayerSpecialAbility * 0.01f;
		}
		if (GameSceneInfo.passiveDecCoolTime == flag)
		{
			coolTime *= 0.5f;
		}
	}

	public virtual void UpdateFriendLobby()
	{
		if (!model.animation.isPlaying)
		{
			// Picks a random idle clip each time no animation is playing.
			int num = idleName.Length - 1;
			int num2 = UnityEngine.Random.Range(0, num);
			model.animation.CrossFadeQueued(idleName[num2], 0.2f, QueueMode.PlayNow);
		}
	}

	public virtual void SetScriptData()
	{
		if (RuntimeServices.EqualityOperator(GameSceneInfo.FriendInfoTable[tableIndex], null))
		{
			Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex] is null");
			return;
		}
		if (RuntimeServices.EqualityOperator(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex], null))
		{
			Debug.LogError("FriendShot::SetScriptData - GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex] is null");
			return;
		}
		if (GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("cool_time"))
		{
			// This overwrites coolTime, so calling SetScriptData after SetPlayer discards the
			// player-based reductions; the call order matters.
			defCoolTime = RuntimeServices.UnboxSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["cool_time"]);
			coolTime = defCoolTime;
		}
		if (GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("action_time"))
		{
			actionTime = RuntimeServices.UnboxSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["action_time"]);
		}
		if (GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("move_speed"))
		{
			moveSpeed = RuntimeServices.UnboxSingle(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["move_speed"]);
		}
		if (GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable.ContainsKey("def_count"))
		{
			// Sets both the maximum and the current count, so the new value takes effect at once.
			defMaxCount = RuntimeServices.UnboxInt32(GameSceneInfo.FriendInfoTable[tableIndex].friendLevel[levelIndex].paramTable["def_count"]);
			defCount = defMaxCount;
		}
	}

	public virtual void UpdateFriendFarmer()
	{
		switch (defType)
		{
		case eDefType.Wait:
			UpdateFriendDefWait();
			break;
		case eDefType.ToDef:
			UpdateFriendDefToDef();
			break;
		case eDefType.Def:
			UpdateFriendDef();
			break;
		case eDefType.Return:
			UpdateFriendDefReturn();
			break;
		case eDefType.EventReturn:
			UpdateEventReturn();
			break;
		case eDefType.EventWait:
			UpdateEventWait();
			break;
		}
	}

	public virtual void UpdateFriendMonkey()
	{
		switch (defType)
		{
		case eDefType.Wait:
			UpdateFriendDefWait();
			break;
		case eDefType.ToDef:
			UpdateFriendDefToDef();
			break;
		case eDefType.Def:
			UpdateFriendDef();
			break;
		case eDefType.Return:
			UpdateFriendDefReturn();
			break;
		// Only the monkey type handles the obstacle chase state; the other types ignore it.
		case eDefType.ToObstacle:
			UpdateFriendMonekyToObstacle();
			break;
		case eDefType.EventReturn:
			UpdateEventReturn();
			break;
		case eDefType.EventWait:
			UpdateEventWait();
			break;
		}
	}

	public virtual void UpdateFriendScare()
	{
		switch (defType)
		{
		case eDefType.Wait:
			UpdateFriendDefWait();
			break;
		case eDefType.ToDef:
			UpdateFriendDefToDef();
			break;
		case eDefType.Def:
			UpdateFriendDef();
			break;
		case eDefType.Return:
			UpdateFriendDefReturn();
			break;
		case eDefType.EventReturn:
			UpdateEventReturn();
			break;
		case eDefType.EventWait:
			UpdateEventWait();
			break;
		}
	}

	public virtual void UpdateFriendDefWait()
	{
		if (!model.animation.isPlaying)
		{
			model.animation.CrossFade("run", 0.2f);
		}
		// The gauge is updated and the character is drawn back toward home every frame while it
		// counts down.
		GaugeInWait();
		AdjustPosition(defReturnPos);
		if (pastTime >= coolTime)
		{
			pastTime = 0;
			defType = eDefType.ToDef;
			// The jump target is the player's position moved back by offsetFront along z and to
			// one side by offsetSide along x. Example: with the player at (0, 0, 10) and isLeft
			// true, the target is (0.5, 0, 8.5).
			defFindPos = player.transform.position;
			defFindPos.z -= offsetFront;
			if (this.isLeft)
			{
				defFindPos.x += offsetSide;
			}
			else
			{
				defFindPos.x -= offsetSide;
			}
			transform.LookAt(defFindPos);
			jumpPower = startJumpPower;
			moveLength = (defFindPos - transform.position).magnitude;
			moveInc = moveLength / (startJumpPower / jumpInc * 2f + 1f);
			// The gauge is hidden for the whole trip and is shown again by GaugeInWait once the
			// character is waiting.
			gaugePanel.SetActive(false);
		}
		pastTime += Time.deltaTime;
	}

	/// <summary>
	/// Moves 0.02 units per call on each axis toward dest and stops inside a 0.05 dead zone, so the
	/// drift rate depends on frame rate. Example: an x gap of 0.3 closes in 13 calls to 0.04 and
	/// then stays there.
	/// </summary>
	public virtual void AdjustPosition(Vector3 dest)
	{
		float num = default(float);
		num = dest.x - transform.position.x;
		if (num > 0.05f)
		{
			float x = transform.position.x + 0.02f;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
		else if (num < -0.05f)
		{
			float x2 = transform.position.x - 0.02f;
			Vector3 position2 = transform.position;
			position2.x = x2;
			transform.position = position2;
		}
		num = dest.y - transform.position.y;
		if (num > 0.05f)
		{
			float y = transform.position.y + 0.02f;
			Vector3 position3 = transform.position;
			position3.y = y;
			transform.position = position3;
		}
		else if (num < -0.05f)
		{
			float y2 = transform.position.y - 0.02f;
			Vector3 position4 = transform.position;
			position4.y = y2;
			transform.position = position4;
		}
		num = dest.z - transform.position.z;
		if (num > 0.05f)
		{
			float z = transform.position.z + 0.02f;
			Vector3 position5 = transform.position;
			position5.z = z;
			transform.position = position5;
		}
		else if (num < -0.05f)
		{
			float z2 = transform.position.z - 0.02f;
			Vector3 position6 = transform.position;
			position6.z = z2;
			transform.position = position6;
		}
	}

	public virtual void UpdateFriendDefToDef()
	{
		// The vertical step scales with deltaTime, but jumpPower drops by a fixed jumpInc per
		// frame, so the arc length is counted in frames.
		float y = transform.position.y + jumpPower * Time.deltaTime;
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
		jumpPower -= jumpInc;
		// Translate moves in local space, so this moves toward the point faced by LookAt when the
		// jump started.
		transform.Translate(Vector3.forward * moveInc);
		// Landing is detected when height reaches 0 or below; height is then snapped to ground,
		// yaw is set to 180 and the defend state begins.
		if (!(0f < transform.position.y))
		{
			float y3 = 0f;
			Vector3 position2 = transform.position;
			position2.y = y3;
			transform.position = position2;
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			defType = eDefType.Def;
			if (checkField != null)
			{
				checkField.SetActive(true);
			}
			model.animation.CrossFade("run_attack", 0.2f);
		}
	}

	public virtual void UpdateFriendDef()
	{
		if (!model.animation.isPlaying)
		{
			model.animation.CrossFade("run_attack", 0.2f);
		}
		// Tracks only the player's x with the side offset; z is left where the jump landed.
		destPos = player.transform.position;
		if (isLeft)
		{
			destPos.x += offsetSide;
		}
		else
		{
			destPos.x -= offsetSide;
		}
		float num = destPos.x - transform.position.x;
		// A 0.3 dead zone keeps the character from jittering while it moves at moveSpeed units per
		// second toward the target x.
		if (num > 0.3f)
		{
			float x = transform.position.x + moveSpeed * Time.deltaTime;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}
		if (num < -0.3f)
		{
			float x2 = transform.position.x - moveSpeed * Time.deltaTime;
			Vector3 position2 = transform.position;
			position2.x = x2;
			transform.position = position2;
		}
		// Settles height into the band from -0.01 to 0.05 in steps of 0.02 per frame.
		if (transform.position.y > 0.05f)
		{
			float y = transform.position.y - 0.02f;
			Vector3 position3 = transform.position;
			position3.y = y;
			transform.position = position3;
		}
		else if (transform.position.y < -0.01f)
		{
			float y2 = transform.position.y + 0.02f;
			Vector3 position4 = transform.position;
			position4.y = y2;
			transform.position = position4;
		}
		pastTime += Time.deltaTime;
		// After actionTime seconds beside the player it sets up the same jump home used for hits.
		if (pastTime > actionTime)
		{
			pastTime = 0;
			defType = eDefType.Return;
			transform.LookAt(defReturnPos);
			jumpPower = startJumpPower;
			moveLength = (defReturnPos - transform.position).magnitude;
			moveInc = moveLength / (startJumpPower / jumpInc * 2f + 1f);
		}
	}

	public virtual void AttackToObstacle(GameObject obstacle)
	{
		// An obstacle is only taken on while defending; calls in other states are ignored.
		if (defType == eDefType.Def)
		{
			defType = eDefType.ToObstacle;
			obstacleObject = obstacle;
		}
	}

	public virtual void UpdateFriendMonekyToObstacle()
	{
		if (obstacleObject != null)
		{
			Vector3 vector = obstacleObject.transform.position;
			Vector3 vector2 = default(Vector3);
			// Distance is measured to the obstacle's ground point, and inside 0.3 units the
			// character stops moving and only logs.
			vector.y = 0f;
			vector2 = transform.position - vector;
			if (!(vector2.magnitude > 0.3f))
			{
				Debug.Log("Friend::UpdateFriendMonekyToObstacle() Obstacle!!");
			}
			else
			{
				vector2.Normalize();
				transform.Translate(vector2 * 20f * Time.deltaTime);
			}
			transform.LookAt(obstacleObject.transform.position);
		}
		// The chase continues while the obstacle exists and the character stays within x from -6.5
		// to 6.5; otherwise it falls through and jumps back beside the player.
		if (obstacleObject != null && transform.position.x <= 6.5f && transform.position.x >= -6.5f)
		{
			return;
		}
		checkField.SetActive(false);
		defType = eDefType.ToDef;
		defFindPos = player.transform.position;
		defFindPos.z -= offsetFront;
		if (this.isLeft)
		{
			defFindPos.x += offsetSide;
		}
		else
		{
			defFindPos.x -= offsetSide;
		}
		transform.LookAt(defFindPos);
		jumpPower = startJumpPower;
		moveLength = (defFindPos - transform.position).magnitude;
		moveInc = moveLength / (startJumpPower / jumpInc * 2f + 1f);
		model.animation.CrossFade("run");
	}

	public virtual void UpdateFriendDefReturn()
	{
		float y = transform.position.y + jumpPower * Time.deltaTime;
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
		jumpPower -= jumpInc;
		transform.Translate(Vector3.forward * moveInc);
		if (!(0f < transform.position.y))
		{
			float y3 = 0f;
			Vector3 position2 = transform.position;
			position2.y = y3;
			transform.position = position2;
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			// Landing home refills the absorbable hits and returns to the waiting state; pastTime
			// was reset when the return began.
			defType = eDefType.Wait;
			defCount = defMaxCount;
			if (checkField != null)
			{
				checkField.SetActive(false);
			}
			model.animation.CrossFade("run");
		}
	}

	public virtual void GaugeInWait()
	{
		// On the first waiting frame the panel is shown and seeded with the current ratio; after
		// that the ratio pastTime / coolTime is sent every frame. Example: 2.5 seconds into a 5
		// second cooldown sends 0.5.
		if (!gaugePanel.active)
		{
			gaugePanel.SetActive(true);
			if (!(pastTime > 0f))
			{
				gaugePanel.SendMessage("SetGauge", 0f);
			}
			else
			{
				gaugePanel.SendMessage("SetGaugeNow", pastTime / coolTime);
			}
		}
		else if (!(pastTime > 0f))
		{
			gaugePanel.SendMessage("SetGaugeNow", 0f);
		}
		else
		{
			gaugePanel.SendMessage("SetGauge", pastTime / coolTime);
		}
	}

	public virtual void StartEvent()
	{
		// A waiting character just pauses its countdown; one that is out near the player first
		// jumps home with the usual arc.
		if (defType == eDefType.Wait)
		{
			defType = eDefType.EventWait;
		}
		else
		{
			defType = eDefType.EventReturn;
			transform.LookAt(defReturnPos);
			jumpPower = startJumpPower;
			moveLength = (defReturnPos - transform.position).magnitude;
			moveInc = moveLength / (startJumpPower / jumpInc * 2f + 1f);
		}
	}

	public virtual void FinishEvent()
	{
		// Waiting resumes with pastTime where the event left it, which is at most coolTime - 0.5,
		// so a launch follows within about half a second.
		defType = eDefType.Wait;
	}

	public virtual void UpdateEventReturn()
	{
		float y = transform.position.y + jumpPower * Time.deltaTime;
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
		jumpPower -= jumpInc;
		transform.Translate(Vector3.forward * moveInc);
		if (!(0f < transform.position.y))
		{
			// pastTime is cleared on landing so the gauge refills from empty during the event.
			pastTime = 0f;
			float y3 = 0f;
			Vector3 position2 = transform.position;
			position2.y = y3;
			transform.position = position2;
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			defType = eDefType.EventWait;
			if (checkField != null)
			{
				checkField.SetActive(false);
			}
			model.animation.CrossFade("run");
		}
	}

	public virtual void UpdateEventWait()
	{
		if (!model.animation.isPlaying)
		{
			model.animation.CrossFade("run", 0.2f);
		}
		GaugeInWait();
		AdjustPosition(defReturnPos);
		// The countdown stops 0.5 seconds short of coolTime so no launch can happen until
		// FinishEvent switches back to Wait.
		if (pastTime < coolTime - 0.5f)
		{
			pastTime += Time.deltaTime;
		}
	}

	public virtual void AdjustParts(int level)
	{
		if (GameSceneInfo.FriendInfoTable == null)
		{
			Debug.LogError("Friend::AdjustParts - GameSceneInfo.FriendInfoTable is null");
			return;
		}
		int num = -1;
		// Uses the first table entry whose type matches FriendType.
		for (int i = 0; i < GameSceneInfo.FriendInfoTable.Length; i++)
		{
			if (GameSceneInfo.FriendInfoTable[i].type == (int)FriendType)
			{
				num = i;
				break;
			}
		}
		if (num < 0)
		{
			Debug.LogError("Friend::AdjustParts - typeIndex is null");
			return;
		}
		int num2 = 0;
		int num3 = 0;
		int num4 = GameSceneInfo.FriendInfoTable[num].friendEquip.Length;
		// If several equipment rows share a level, the last one wins; if none matches, index 0 is
		// used.
		for (int j = 0; j < num4; j++)
		{
			if (GameSceneInfo.FriendInfoTable[num].friendEquip[j].level == level)
			{
				num2 = j;
			}
			if (GameSceneInfo.FriendInfoTable[num].friendEquip[j].level == level - 1)
			{
				num3 = j;
			}
		}
		// Level 1 has no earlier level to compare with, so every part is attached from scratch;
		// higher levels only swap parts that changed.
		if (level == 1)
		{
			FriendAttachParts(gameObject, num, num2);
		}
		else
		{
			AdjustPartsSub(num, num2, num3);
		}
	}

	public virtual void FriendAttachParts(GameObject friendObj, int typeIndex, int levelIndex)
	{
		int head = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		// A negative model index means no part for that slot; each slot has its own dummy bone by
		// name.
		if (head >= 0)
		{
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[head].partName, "Dummy_head");
		}
		head = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		if (head >= 0)
		{
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[head].partName, "Dummy_hand_L");
		}
		head = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		if (head >= 0)
		{
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[head].partName, "Dummy_hand_R");
		}
		head = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		if (head >= 0)
		{
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[head].partName, "Dummy_clavicle_L");
		}
		head = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		if (head >= 0)
		{
			FriendAttachPartsSub(friendObj, GameSceneInfo.FriendEquipModelTable[head].partName, "Dummy_clavicle_R");
		}
	}

	public virtual void AdjustPartsSub(int typeIndex, int levelIndex, int prevLevelIndex)
	{
		// Each slot compares the previous level's model index with the new one, and
		// AdjustPartsDeleteAndAttach decides whether to keep, replace or add the part.
		int num = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].head;
		int num2 = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].head;
		AdjustPartsDeleteAndAttach(num, num2, "Dummy_head");
		num = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponLeft;
		num2 = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponLeft;
		AdjustPartsDeleteAndAttach(num, num2, "Dummy_hand_L");
		num = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].weaponRight;
		num2 = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].weaponRight;
		AdjustPartsDeleteAndAttach(num, num2, "Dummy_hand_R");
		num = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armLeft;
		num2 = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armLeft;
		AdjustPartsDeleteAndAttach(num, num2, "Dummy_clavicle_L");
		num = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[prevLevelIndex].armRight;
		num2 = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[levelIndex].armRight;
		AdjustPartsDeleteAndAttach(num, num2, "Dummy_clavicle_R");
	}

	public virtual void AdjustPartsDeleteAndAttach(int prevModelIndex, int modelIndex, string bipName)
	{
		string text = null;
		string prevModelName = null;
		// A negative new index leaves whatever part is already on the slot untouched.
		if (modelIndex < 0)
		{
			return;
		}
		if (prevModelIndex == -1)
		{
			FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
		}
		else if (modelIndex != prevModelIndex)
		{
			// The object name is the resource path after its last "/", for example "Parts/HatA"
			// becomes "HatA". Both that name and the "(Clone)" name that Unity gives instantiated
			// copies are removed.
			text = GameSceneInfo.FriendEquipModelTable[prevModelIndex].partName;
			prevModelName = text.Substring(text.LastIndexOf("/") + 1);
			DeleteFriendPart(gameObject, prevModelName + "(Clone)");
			DeleteFriendPart(gameObject, prevModelName);
			FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
		}
		else
		{
			text = GameSceneInfo.FriendEquipModelTable[modelIndex].partName;
			prevModelName = text.Substring(text.LastIndexOf("/") + 1);
			Transform transform = null;
			transform = searchChild(base.transform, prevModelName);
			Transform transform2 = null;
			transform2 = searchChild(base.transform, prevModelName + "(Clone)");
			// With the same model at both levels, the part is only attached if neither name is
			// found, so it is never added twice.
			if (transform == null && transform2 == null)
			{
				FriendAttachPartsSub(gameObject, GameSceneInfo.FriendEquipModelTable[modelIndex].partName, bipName);
			}
		}
	}

	public virtual void DeleteFriendPart(GameObject parentModel, string prevModelName)
	{
		Transform transform = null;
		transform = searchChild(parentModel.transform, prevModelName);
		if (transform != null)
		{
			// Only the first matching descendant found by searchChild is destroyed.
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	public virtual void SetLayerRecursively(GameObject go, int newLayer)
	{
		// Sets the layer on the object and then on every descendant, depth first.
		go.layer = newLayer;
		Transform current = default(Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(go.transform);
		while (enumerator.MoveNext())
		{
			object current2 = enumerator.Current;
			if (!(current2 is Transform))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(Transform));
			}
			current = (Transform)current2;
			SetLayerRecursively(current.gameObject, newLayer);
			UnityRuntimeServices.Update(enumerator, current);
		}
	}

	public virtual void FriendAttachPartsSub(GameObject parentModel, string partName, string parentBipName)
	{
		bool flag = true;
		GameObject gameObject = null;
		gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(partName), new Vector3(0f, 0f, 0f), Quaternion.identity);
		if (gameObject == null)
		{
			Debug.LogError("FriendAttachPartsSub:" + parentModel.ToString() + "," + partName + "," + parentBipName);
			return;
		}
		// The new part is parented under the first descendant whose name equals parentBipName and
		// takes that bone's layer.
		gameObject.transform.parent = searchChild(parentModel.transform, parentBipName);
		gameObject.layer = gameObject.transform.parent.gameObject.layer;
		if (isLobby == flag)
		{
			// In the lobby the part is moved to the UI layer so it is drawn together with the
			// lobby model.
			SetLayerRecursively(gameObject, LayerMask.NameToLayer("UILayer"));
		}
		// The part is then placed on the bone: local position zeroed, the x, y and z parts of
		// local rotation zeroed, and local scale set to 1.
		int num2 = 0;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.x = num2;
		gameObject.transform.localPosition = localPosition;
		int num3 = 0;
		Vector3 localPosition2 = gameObject.transform.localPosition;
		localPosition2.y = num3;
		gameObject.transform.localPosition = localPosition2;
		int num4 = 0;
		Vector3 localPosition3 = gameObject.transform.localPosition;
		localPosition3.z = num4;
		gameObject.transform.localPosition = localPosition3;
		int x2 = 0;
		Quaternion localRotation = gameObject.transform.localRotation;
		localRotation.x = x2;
		gameObject.transform.localRotation = localRotation;
		int y2 = 0;
		Quaternion localRotation2 = gameObject.transform.localRotation;
		localRotation2.y = y2;
		gameObject.transform.localRotation = localRotation2;
		int z2 = 0;
		Quaternion localRotation3 = gameObject.transform.localRotation;
		localRotation3.z = z2;
		gameObject.transform.localRotation = localRotation3;
		float num5 = 1f;
		Vector3 localScale = gameObject.transform.localScale;
		localScale.x = num5;
		gameObject.transform.localScale = localScale;
		float num6 = 1f;
		Vector3 localScale2 = gameObject.transform.localScale;
		localScale2.y = num6;
		gameObject.transform.localScale = localScale2;
		float num7 = 1f;
		Vector3 localScale3 = gameObject.transform.localScale;
		localScale3.z = num7;
		gameObject.transform.localScale = localScale3;
	}

	/// <summary>
	/// Depth-first, pre-order search under childTrans, excluding childTrans itself; returns the
	/// first transform whose name matches exactly, or null. A direct child that matches wins over
	/// any deeper match below an earlier sibling only if that sibling's subtree holds no match.
	/// </summary>
	public virtual Transform searchChild(Transform childTrans, string compareName)
	{
		int num = default(int);
		Transform transform = null;
		Transform result = null;
		num = 0;
		while (num < childTrans.GetChildCount())
		{
			transform = childTrans.GetChild(num);
			if (transform.name.Equals(compareName))
			{
				result = transform;
				break;
			}
			if (transform.GetChildCount() > 0)
			{
				transform = searchChild(transform, compareName);
				if (transform != null)
				{
					result = transform;
					break;
				}
			}
			num++;
		}
		return result;
	}
}

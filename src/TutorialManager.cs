/*
 * Runs the tutorial as a numbered state machine driven by Unity's per-frame Update, which also
 * advances the shared play distance kept encrypted in GameSceneInfo. Each state has an Init
 * method, run once when nowState changes, and an Update method, run every frame, that steps
 * through phaseCount sub-steps. Text steps advance when the touch button flag is set and the HUD
 * reports the message fully shown. Action steps spawn enemies, obstacles, a friend or an item box
 * and wait for successCount and failCount, which other objects raise through AddSuccessCount and
 * AddFailCount. Any failure goes to state 17, which returns to the state that failed so its Init
 * runs again.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Set true in Awake and false only when the final state loads the home scene, so other objects
	/// can tell they are running inside the tutorial.
	/// </summary>
	static public bool IsTutorial;
	
	/// <summary>
	/// Raised from outside this class when the on-screen touch button is pressed; every Update
	/// handler that reads it clears it again at once, so one press is consumed by exactly one step.
	/// </summary>
	static public bool TouchBtnPush;
	
	/// <summary>
	/// Only read here: while false, a press fills in the whole description text instead of moving
	/// to the next step, so a player who taps early sees the message before it is replaced.
	/// </summary>
	static public bool MessageFinish;
	
	static public bool FinishTutorial;
	
	/// <summary>
	/// Static, so it is shared by every instance and survives scene loads; while true, Update
	/// returns before any state logic or distance tracking runs.
	/// </summary>
	static public bool isPause;
	
	/// <summary>
	/// The state whose Update method runs this frame; Update compares it with nextState to detect a
	/// transition.
	/// </summary>
	public int nowState;
	
	/// <summary>
	/// Holds the state that was active before the current one; state 17 uses it to send the player
	/// back to the step they failed.
	/// </summary>
	public int prevState;
	
	/// <summary>
	/// Handlers write the target state here instead of calling Init directly, so the switch and its
	/// Init happen at the start of the next frame.
	/// </summary>
	public int nextState;
	
	/// <summary>
	/// Sub-step inside the current state; every Init method resets it to 0 and the matching Update
	/// method moves it forward.
	/// </summary>
	public int phaseCount;
	
	public float prevDistance;
	
	/// <summary>
	/// Number of passed checks in the current step; action steps compare it with the number of
	/// enemies or obstacles they spawned.
	/// </summary>
	public int successCount;
	
	public int failCount;
	
	/// <summary>
	/// Seconds since the last periodic enemy spawn; reset to 0 after each spawn and by the Init of
	/// each state that spawns on a timer.
	/// </summary>
	public float nowTime;
	
	/// <summary>
	/// Spawn interval in seconds; the 2-second default is overwritten by the Init of every state
	/// that uses the timer (1 second for the friend step, 0.5 for the item steps).
	/// </summary>
	public float enemySpawnTime = 2f;
	
	public HUDControl HUDcontrol;
	
	public TutorialPlayer player;
	
	public GameObject enemy;
	
	public TutorialObstacleManager tObstacleManager;
	
	/// <summary>
	/// Spawn and target points; at least four entries are required because index 3 is used directly
	/// and random indices come from GetRandom(4).
	/// </summary>
	public Transform[] appearPoint;
	
	public GameObject tFriend;
	
	public Transform friendPoint;
	
	public GameObject itemBox;
	
	public Transform itemPoint;
	
	public GameObject meteoObject;
	
	public GameObject MainCamera;
	
	/// <summary>
	/// True while a rush is in progress; UpdateItemRush only calls UpdateRush while this is set.
	/// </summary>
	public bool isRush;
	
	/// <summary>
	/// Guards the single AttackBoom near the end of a rush so it fires once per rush rather than on
	/// every slowing frame.
	/// </summary>
	public bool isBoom;
	
	/// <summary>
	/// Play speed captured when the rush step starts; the rush slows back down to it and failure or
	/// FinishRush restores it.
	/// </summary>
	public float rushStartSpeed;
	
	/// <summary>
	/// Distance covered since StartRush, built up from the per-frame distance delta.
	/// </summary>
	public float rushNowDistance;
	
	public float rushFinishDistance;
	
	public GameObject rushWindEffect;
	
	public SoundManager soundManager;
	
	public AudioClip rushSound;
	
	public AudioClip meteoSound;

	/// <summary>
	/// Resets the shared scene values before any Start or Update runs: speed back to its start
	/// value, score, money and distance to zero, and both usable item counts cleared so the item
	/// steps can grant exactly one each.
	/// </summary>
	public void Awake()
	{
		var nulll = 0;
		IsTutorial = true;
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(GameSceneInfo.PlaySpeedStart);
		GameSceneInfo.PlayScore = JTool.EncryptInt(0);
		GameSceneInfo.PlayMoney = JTool.EncryptInt(0);
		GameSceneInfo.PlayDistance = JTool.EncryptFloat(0);
		GameSceneInfo.PlayDistanceDelta = (int)JTool.DecryptFloat((int)nulll);
		prevDistance = 0;
		GameSceneInfo.MeteoCount = 0;
		GameSceneInfo.SlowCount = 0;
		// The gameplay HUD starts disabled and is enabled only during the meteor and fire item
		// steps.
		HUDcontrol.SetEnable(false);
		HUDcontrol.SetHUDPosition(EOptionHUDPosition.eOHP_BothHands);
		HUDcontrol.SetDirectionKey(true);
		HUDcontrol.SetActiveVsFriendPanel(false);
	}

	/// <summary>
	/// Static flags keep their values across scene loads, so they are cleared here for a fresh run.
	/// </summary>
	public void Start()
	{
		TouchBtnPush = false;
		MessageFinish = false;
		FinishTutorial = false;
		// nowState -1 against nextState 0 makes the first Update see a change and run InitInfo
		// before UpdateInfo.
		nowState = -1;
		prevState = -1;
		nextState = 0;
	}

	/// <summary>
	/// Each frame does three things in order: it applies a pending state change, runs the current
	/// state's handler, and then advances the play distance by speed times frame time.
	/// </summary>
	public void Update()
	{
		var num0 = true;
		if(isPause==num0)
		{
			return;
		}
		// On a change, Init runs in the same frame as the new state's first Update call, so the
		// Update methods can rely on the fields their Init just set.
		if (nowState != nextState)
		{
			prevState = nowState;
			nowState = nextState;
			var _n = nowState;
			
			if (_n==0)
			{
				InitInfo();
			}
			else if (_n==1)
			{
				InitMoveOne();
			}
			else if (_n==2)
			{
				InitMoveLong();
			}
			else if (_n==3)
			{
				InitBullet();
			}
			else if (_n==4)
			{
				InitEnemyOne();
			}
			else if (_n==5)
			{
				InitEnemyThree();
			}
			else if (_n==6)
			{
				InitCloseCombo();
			}
			else if (_n==7)
			{
				InitCombo();
			}
			else if (_n==8)
			{
				InitObstacleFixed();
			}
			else if (_n==9)
			{
				InitObstacle();
			}
			else if (_n==15)
			{
				InitFriend();
			}
			else if (_n==10)
			{
				InitItemRush();
			}
			else if (_n==11)
			{
				InitItemMagnet();
			}
			else if (_n==12)
			{
				InitItemPanel();
			}
			else if (_n==13)
			{
				InitUseItemMeteo();
			}
			else if (_n==14)
			{
				InitUseItemFire();
			}
			else if (_n==16)
			{
				InitFinish();
			}
			else if (_n==17)
			{
				InitFail();
			}
		}

		// A state number with no case, such as -1, falls to default and does nothing.
		switch (nowState)
		{
			case 0:
				UpdateInfo();
				break;
			case 1:
				UpdateMoveOne();
				break;
			case 2:
				UpdateMoveLong();
				break;
			case 3:
				UpdateBullet();
				break;
			case 4:
				UpdateEnemyOne();
				break;
			case 5:
				UpdateEnemyThree();
				break;
			case 6:
				UpdateCloseCombo();
				break;
			case 7:
				UpdateCombo();
				break;
			case 8:
				UpdateObstacleFixed();
				break;
			case 9:
				UpdateObstacle();
				break;
			case 15:
				UpdateFriend();
				break;
			case 10:
				UpdateItemRush();
				break;
			case 11:
				UpdateItemMagnet();
				break;
			case 12:
				UpdateItemPanel();
				break;
			case 13:
				UpdateUseItemMeteo();
				break;
			case 14:
				UpdateUseItemFire();
				break;
			case 16:
				UpdateFinish();
				break;
			case 17:
				UpdateFail();
				break;
			default:
				break;
		}

		float num2;
		float distance;
		float distancedelta;
		num2 = default(float);
		distance = default(float);
		distancedelta = default(float);
		// Values are decrypted, worked on as plain floats and encrypted again; reading them
		// without JTool.DecryptFloat would give the encoded form.
		num2 = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		distance = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		distancedelta = JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		prevDistance = distance;
		// Example: speed 10 and deltaTime 0.02 add 0.2 to distance, and that 0.2 is stored as the
		// delta that UpdateRush reads on the next frame.
		distance += num2 * Time.deltaTime;

		// The delta equals speed times deltaTime; it is stored separately so rush progress can be
		// added up without keeping a second start distance.
		distancedelta = distance - prevDistance;
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(num2);
		GameSceneInfo.PlayDistance = JTool.EncryptFloat(distance);
		GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(distancedelta);
	}

	/// <summary>
	/// Toggles the pause flag and calls PauseDescriptionPanel in both directions, so the HUD panel
	/// follows the flag.
	/// </summary>
	public void Pause()
	{
		if (!isPause)
		{
			isPause = true;
			HUDcontrol.PauseDescriptionPanel();
		}
		else
		{
			isPause = false;
			HUDcontrol.PauseDescriptionPanel();
		}
	}	
	
	/// <summary>
	/// Called by spawned objects to report outcomes; the counts are only reset by the Init of the
	/// next action step.
	/// </summary>
	public void AddSuccessCount(int count)
	{
		successCount += count;
	}
	
	public void AddFailCount(int count)
	{
		failCount += count;
	}
	
	public void MsgWarning()
	{
		HUDcontrol.OnWarning();
	}
	
	/// <summary>
	/// The welcome step; two presses with the text fully shown lead to state 1.
	/// </summary>
	public void InitInfo()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("欢迎使用爱丽丝奇妙世界游戏。\n开始游戏教程.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
	}

	/// <summary>
	/// This two-press pattern recurs in every text step: a press while MessageFinish is false calls
	/// SetDescriptionTextFull, and a press after the text is complete moves phaseCount or nextState
	/// forward.
	/// </summary>
	public void UpdateInfo()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("屏幕中央看见的是\n爱丽丝，操纵他\n开始进行游戏.");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 1;
				}
			}
		}
	}
	
	public void InitMoveOne()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("尝试移动一格。.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
	}

	/// <summary>
	/// Phase 1 lets the player move and polls the player's position each frame instead of waiting
	/// for a press.
	/// </summary>
	public void UpdateMoveOne()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("按上方的方向键移动一格");
					HUDcontrol.SetTouchBtnPos( new Vector2( 460, -340 ) );
					player.SetMove(true);
				}
			}
		}
		else if (phaseCount == 1)
		{
			// Passing at or below x = -2.0 counts as done; movement is turned off at once so the
			// player stays put while the praise message is shown.
			if (player.transform.position.x <= -2.0f)
			{
				phaseCount = 2;
				HUDcontrol.SetDescriptionText("棒极了.");
				HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
				HUDcontrol.SetActiveTouchBtn(true);
				player.SetMove(false);
			}
		}
		else if (phaseCount == 2)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 2;
				}
			}
		}
	}

	public void InitMoveLong()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("这回尝试移动两格.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		// The player is first placed at the x of appearPoint[1], so reaching the same -2.0
		// threshold takes a longer move than in state 1.
		player.SetMoveTo(appearPoint[1].transform.position.x);
	}

	public void UpdateMoveLong()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("继续按上方的方向键\n移动两格");
					HUDcontrol.SetTouchBtnPos( new Vector2( 460, -340 ) );
					player.SetMove(true);
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (player.transform.position.x <= -2.0f)
			{
				phaseCount = 2;
				HUDcontrol.SetDescriptionText("做得很好.");
				HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
				HUDcontrol.SetActiveTouchBtn(true);
				player.SetMove(false);
			}
		}
		else if (phaseCount == 2)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 3;
				}
			}
		}
	}

	public void InitBullet()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("爱丽丝可以使用武器攻击敌人.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
	}

	public void UpdateBullet()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("子弹会自动发射.");
					// Turns on automatic firing before the enemy steps, which also call
					// SetBullet(true) themselves.
					player.SetBullet(true);
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					HUDcontrol.SetDescriptionText("跟着敌人的出现移动,\n攻击敌人.");
					nextState = 4;
				}
			}
		}
	}

	/// <summary>
	/// Moves the player to appearPoint[2] and zeroes both counters so results from earlier steps
	/// cannot satisfy this one.
	/// </summary>
	public void InitEnemyOne()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("捉一个卡牌士兵.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		player.SetAnimation("run_attack");
		player.SetBullet(true);
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;
	}
	
	public void UpdateEnemyOne()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("请猜出出现的敌人会是谁");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					HUDcontrol.SetDescriptionPanel(false);
					HUDcontrol.SetActiveTouchBtn(false);
					player.SetBullet(true);
					player.SetMove(true);
					// One enemy is spawned, so a single success or a single failure decides the
					// outcome of the step.
					Instantiate(enemy, appearPoint[1].transform.position, Quaternion.identity);
				}
			}
		}
		else if (phaseCount == 2)
		{
			// Success is checked first, so a frame that has both counts set passes.
			if (successCount >= 1)
			{
				player.SetMove(false);
				phaseCount = 3;
				HUDcontrol.SetDescriptionText("做得很好.");
				HUDcontrol.SetDescriptionPanel(true);
				HUDcontrol.SetActiveTouchBtn(true);
			}
			else if (failCount >= 1)
			{
				// Moving is not turned off here; after the retry, InitEnemyOne runs again and
				// phase 1 turns movement back on.
				nextState = 17;
			}
		}
		else if (phaseCount == 3)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 5;
				}
			}
		}
	}

	public void InitFail()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionPanel(true);
		HUDcontrol.SetActiveTouchBtn(true);
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		HUDcontrol.SetDescriptionText("好遗憾失败了。.\n再试一次");
	}

	/// <summary>
	/// Retry screen: after one completed press it sets nextState to prevState, the state that
	/// failed, which makes Update run that state's Init again with fresh counters.
	/// </summary>
	public void UpdateFail()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					// Example: failing in state 5 gives 5 → 17 → 5, and InitEnemyThree resets
					// successCount and failCount to 0.
					nextState = prevState;
				}
			}
		}
	}

	public void InitEnemyThree()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("这回捉三个卡牌士兵.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		player.SetAnimation("run_attack");
		player.SetBullet(true);
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;

	}
	
	public void UpdateEnemyThree()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("请猜出出现的全部敌人");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					HUDcontrol.SetDescriptionPanel(false);
					HUDcontrol.SetActiveTouchBtn(false);
					player.SetBullet(true);
					player.SetMove(true);
					Instantiate(enemy, appearPoint[0].transform.position, Quaternion.identity);
					Instantiate(enemy, appearPoint[1].transform.position, Quaternion.identity);
					Instantiate(enemy, appearPoint[3].transform.position, Quaternion.identity);
				}
			}
		}
		else if (phaseCount == 2)
		{
			// Waits until all three spawned enemies are resolved; for example, 2 successes and 1
			// failure give a sum of 3 with successCount below 3, so the step fails.
			var sumCount = successCount + failCount;
			if (sumCount >= 3)
			{
				if (successCount >= 3)
				{
					player.SetMove(false);
					phaseCount = 3;
					HUDcontrol.SetDescriptionText("棒极了.");
					HUDcontrol.SetDescriptionPanel(true);
					HUDcontrol.SetActiveTouchBtn(true);

				}
				else
				{
					player.SetMove(false);
					nextState = 17;
				}
			}
		}
		else if (phaseCount == 3)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 6;
				}
			}
		}
	}

	public void InitCloseCombo()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("再近距离消灭敌人时\n2倍或1.5倍的分数.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
	}

	public void UpdateCloseCombo()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 7;
				}
			}
		}
	}

	public void InitCombo()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("在短时间内消灭多个敌人\n成立组合\n获得很多分数.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
	}

	public void UpdateCombo()
	{
		var num0 = true;
		if(phaseCount==0)
		{
			if(TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 8;
				}
			}
		}
	}

	public void InitObstacleFixed()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("在游戏中有障碍物出现玩家则需要避开.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		player.SetBullet(true);
		player.SetAnimation("run_attack");
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;
	}
	
	public void UpdateObstacleFixed()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("避开出现的障碍物.");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					HUDcontrol.SetDescriptionPanel(false);
					HUDcontrol.SetActiveTouchBtn(false);
					player.SetMove(true);
					// Six obstacles are spawned, so the check below needs six outcomes.
					tObstacleManager.SpawnObstacleByType(0, 5);
					tObstacleManager.SpawnObstacleByType(1, 5);
					tObstacleManager.SpawnObstacleByType(2, 5);
					tObstacleManager.SpawnObstacleByType(5, 5);
					tObstacleManager.SpawnObstacleByType(6, 5);
					tObstacleManager.SpawnObstacleByType(7, 5);
				}
			}
		}
		else if (phaseCount == 2)
		{
			// Needs all six reported; one failure among them sends the player to state 17 once the
			// sixth result arrives.
			var sumCount = successCount + failCount;
			if (sumCount >= 6)
			{
				if (successCount >= 6)
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel(true);
					HUDcontrol.SetActiveTouchBtn(true);
					HUDcontrol.SetDescriptionText("做得很好.");
				}
				else
				{
					// Obstacles still on screen are sent OutAwayDefault so the retry does not
					// start with leftovers.
					var obs = GameObject.FindGameObjectsWithTag("Obstacle");
					foreach(var o in obs)
					{
						o.SendMessage("OutAwayDefault");
					}
						
					player.SetMove(false);
					nextState = 17;
				}
			}
		}
		else if (phaseCount == 3)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 9;
				}
			}
		}
	}

	public void InitObstacle()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("这次请避开靠近速度更快的障碍物.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		player.SetBullet(true);
		player.SetAnimation("run_attack");
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;
	}
	
	public void UpdateObstacle()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("滚来避开障碍物.\n表示危险.\n离开");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					HUDcontrol.SetDescriptionPanel(false);
					HUDcontrol.SetActiveTouchBtn(false);
					player.SetMove(true);
					// A single obstacle, so the first reported result decides the step.
					tObstacleManager.SpawnObstacleByType(2, 1);
				}
			}
		}
		else if (phaseCount == 2)
		{
			var sumCount = successCount + failCount;
			if (sumCount >= 1)
			{
				if (successCount >= 1)
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel(true);
					HUDcontrol.SetActiveTouchBtn(true);
					HUDcontrol.SetDescriptionText("做得很好.");
				}
				else
				{
					var obs = GameObject.FindGameObjectsWithTag("Obstacle");
					foreach(var o in obs)
					{
						o.SendMessage("OutAwayDefault");
					}
					player.SetMove(false);
					nextState = 17;
				}
			}
		}
		else if (phaseCount == 3)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 15;
				}
			}
		}
	}

	public void InitFriend()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("爱丽丝的好友\n在此游戏中会有\n帮助爱丽丝的宠物们.");
		player.SetAnimation("run_attack");
		player.SetBullet(true);
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;
		nowTime = 0;
		// A shorter spawn interval for the friend step, where enemies keep arriving until three
		// outcomes are counted.
		enemySpawnTime = 1.0f;
	}
	
	public void UpdateFriend()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("帮助爱丽丝的宠物登场\n请一起消灭敌人.");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					HUDcontrol.SetDescriptionPanel(false);
					HUDcontrol.SetActiveTouchBtn(false);
					player.SetMove(true);
					Instantiate(tFriend, friendPoint.transform.position, Quaternion.identity);
				}
			}
		}
		else if (phaseCount == 2)
		{
			var sumCount = successCount + failCount;
			if (sumCount >= 3)
			{
				// When three results are in, the friend is dismissed and remaining enemies are
				// cleared before either branch, so both success and failure leave an empty field.
				var obj = GameObject.FindGameObjectWithTag("Friend");
				obj.SendMessage("DisAppear");
				var objs = GameObject.FindGameObjectsWithTag("Enemy");
				foreach(var o in objs)
				{
					o.SendMessage("OutAwayDefault");
				}
				player.SetMove(false);
				if (successCount >= 3)
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel(true);
					HUDcontrol.SetActiveTouchBtn(true);
					HUDcontrol.SetDescriptionText("宠物一次可以使用两名.");
				}
				else
				{
					nextState = 17;
				}
			}

			// Runs in the same frame even after the results are in, because it sits outside the
			// sumCount check.
			if (nowTime >= enemySpawnTime)
			{
				var rand = JTool.GetRandom(4);
				var obj = Instantiate(enemy, appearPoint[rand].transform.position, Quaternion.identity) as GameObject;
				obj.SendMessage("SetSuccessCheck", false);
				nowTime = 0;
			}
			nowTime += Time.deltaTime;
		}
		else if (phaseCount == 3)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 10;
				}
			}
		}
	}

	public void InitItemRush()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("游戏中会出现带问号的道具箱子.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		player.SetAnimation("run_attack");
		player.SetBullet(true);
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;
		nowTime = 0;
		enemySpawnTime = 0.5f;
		isRush = false;
		// The speed is captured before any rush changes it, and the finish distance is copied from
		// the shared rush distance.
		rushStartSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		rushFinishDistance = GameSceneInfo.RushDistance;
	}
	
	public void UpdateItemRush()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("游戏中获得道具箱子,\n可以使用三种效果中的一个.\n");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					HUDcontrol.SetDescriptionText("三种效果分别是各个突进，击球力量,\n磁铁.");
				}
			}
		}
		else if (phaseCount == 2)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel(false);
					HUDcontrol.SetActiveTouchBtn(false);
					player.SetMove(true);
					var obj = Instantiate(itemBox, itemPoint.transform.position, Quaternion.identity) as GameObject;
					// The item box is created with movement turned off; this state waits for
					// isRush to become true and does not pick the box up itself.
					obj.SendMessage("SetMoveEnable", false);
				}
			}
		}
		else if (phaseCount == 3)
		{
			// Enemies only spawn while the rush is active, every 0.5 seconds, and UpdateRush
			// changes the play speed before the distance step at the end of Update.
			if (isRush == true)
			{
				UpdateRush();

				if (nowTime >= enemySpawnTime)
				{
					var rand = JTool.GetRandom(4);
					var obj = Instantiate(enemy, appearPoint[rand].transform.position, Quaternion.identity)as GameObject;
					obj.SendMessage("SetSuccessCheck", false);
					nowTime = 0;
				}
				nowTime += Time.deltaTime;
			}

			// FinishRush sets successCount to 1, so a rush that completes without failure ends
			// this phase.
			var sumCount = successCount + failCount;
			if (sumCount >= 1)
			{
				var obj = GameObject.FindGameObjectsWithTag("Enemy");
				foreach(var o in obj)
				{
					o.SendMessage("OutAwayDefault");
				}
				player.SetMove(false);
				if (successCount >= 1)
				{
					phaseCount = 4;
					HUDcontrol.SetDescriptionPanel(true);
					HUDcontrol.SetActiveTouchBtn(true);
					HUDcontrol.SetDescriptionText("做得很好");
				}
				else if (failCount >= 1)
				{
					// Failure can come while the rush is still running, so speed, wind effect,
					// camera and player rush mode are reset here as FinishRush would do.
					isRush = false;
					player.SendMessage("SetRushMode", 0);
					GameSceneInfo.PlaySpeed = JTool.EncryptFloat(rushStartSpeed);
					rushWindEffect.gameObject.SetActive(false);
					MainCamera.SendMessage("SetNextState", ECameraState.eCS_Normal);
					nextState = 17;
				}
			}
		}
		else if (phaseCount == 4)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 13;
				}
			}
		}
	}

	/// <summary>
	/// Speed changes by a fixed amount per call, meaning per frame, not scaled by deltaTime: it
	/// rises toward RushSpeedMax until the rush distance is covered, then falls back toward the
	/// captured start speed.
	/// </summary>
	public void UpdateRush()
	{
		var nowSpeed = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);

		// After the finish distance, each frame lowers the speed by RushSpeedDec until it is no
		// higher than the start speed, and then FinishRush ends the rush.
		if (rushNowDistance > rushFinishDistance)
		{
			if (nowSpeed > rushStartSpeed)
			{
				nowSpeed -= GameSceneInfo.RushSpeedDec;

				// Example: start 10 and current speed 16 drop to 16 minus RushSpeedDec; once the
				// result is below 15, the boom and the camera reset happen once and isBoom blocks
				// any repeat.
				if (nowSpeed - rushStartSpeed < 5f && isBoom == false)
				{
					isBoom = true;
					player.SendMessage("AttackBoom");
					MainCamera.SendMessage("SetNextState", ECameraState.eCS_Normal);
					rushWindEffect.gameObject.SetActive(false);
				}
			}
			else
			{
				FinishRush();
			}
		}
		else
		{
			// The camera switches to follow once two thirds of GameSceneInfo.RushDistance is
			// covered; for example, a distance of 300 gives 200.
			if (rushNowDistance > GameSceneInfo.RushDistance / 1.5f)
			{
				MainCamera.SendMessage("SetNextState", ECameraState.eCS_Follow);
			}
			if (nowSpeed < GameSceneInfo.RushSpeedMax)
			{
				nowSpeed += GameSceneInfo.RushSpeedInc;
			}
		}

		// Uses the delta that the previous Update stored, one frame behind the speed written on
		// the next line.
		rushNowDistance += JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(nowSpeed);
	}

	/// <summary>
	/// Restores the speed and visuals and sets successCount to 1, which UpdateItemRush treats as
	/// passing the step.
	/// </summary>
	public void FinishRush()
	{
		isRush = false;
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(rushStartSpeed);
		rushWindEffect.gameObject.SetActive(false);
		MainCamera.SendMessage("SetNextState", ECameraState.eCS_Normal);
		player.SendMessage("SetRushMode", 0);
		successCount = 1;
	}

	/// <summary>
	/// Entry point that starts the rush; nothing in this class calls it, and UpdateItemRush does
	/// nothing rush-related until isRush is set here.
	/// </summary>
	public void StartRush()
	{
		isRush = true;
		isBoom = false;
		rushNowDistance = 0;
		rushWindEffect.gameObject.SetActive(true);
		MainCamera.SendMessage("SetNextState", ECameraState.eCS_Run);	
		soundManager.SendMessage("PlaySoundEffect", rushSound);
	}
	
	public void InitItemMagnet()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText( "道具磁铁" );
	}
	
	public void UpdateItemMagnet()
	{

	}
	
	public void InitItemPanel()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText( "道具盛宴" );
	}
	
	public void UpdateItemPanel()
	{

	}

	public void InitUseItemMeteo()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("在商店购买强烈的道具可在游戏中使用.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		player.SetAnimation("run_attack");
		player.SetBullet(true);
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;
		nowTime = 0;
		enemySpawnTime = 0.5f;
		// Grants exactly one meteor, which UseMeteo requires and uses up.
		GameSceneInfo.MeteoCount = 1;
	}

	public void UpdateUseItemMeteo()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("其中一个是陨石道具、向前方发射流星炮轰敌人.");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					HUDcontrol.SetDescriptionText("按左侧方向盘上方的键操作.");
				}
			}
		}
		else if (phaseCount == 2)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 3;
					player.SetMove(true);
					player.SetBullet(true);
					HUDcontrol.SetDescriptionPanel(false);
					// The touch button moves to the item control position and the full HUD is
					// enabled so the item can be used.
					HUDcontrol.SetTouchBtnPos( new Vector2( -218, -222 ) );
					HUDcontrol.SetEnable(true);
				}
			}
		}
		else if (phaseCount == 3)
		{
			// Enemies keep spawning every 0.5 seconds until the meteor result arrives.
			if (nowTime >= enemySpawnTime)
			{
				var rand = JTool.GetRandom(4);
				var obj = Instantiate(enemy, appearPoint[rand].transform.position, Quaternion.identity)as GameObject;
				obj.SendMessage("SetSuccessCheck", false);
				nowTime = 0;
			}
			nowTime += Time.deltaTime;
			var sumCount = successCount + failCount;
			if (sumCount >= 1)
			{
				var obj = GameObject.FindGameObjectsWithTag("Enemy");
				foreach(var o in obj)
				{
					o.SendMessage("OutAwayDefault");
				}
				// The HUD is disabled whether the step passed or failed.
				HUDcontrol.SetEnable(false);
				if (successCount >= 1)
				{
					phaseCount = 4;
					HUDcontrol.SetDescriptionPanel(true);
					HUDcontrol.SetActiveTouchBtn(true);
					HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
					HUDcontrol.SetDescriptionText("做得很好.");
				}
				else if (failCount >= 1)
				{
					nextState = 17;
				}
			}
		}
		else if (phaseCount == 4)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 14;
				}
			}
		}
	}

	/// <summary>
	/// A coroutine, so it must be started with StartCoroutine; it does nothing when no meteor is
	/// left, and success is only recorded three seconds after the meteor is created.
	/// </summary>
	public IEnumerator UseMeteo()
	{
		if (GameSceneInfo.MeteoCount >= 1)
		{
			HUDcontrol.SetActiveTouchBtn(false);
			Instantiate(meteoObject, new Vector3(0f, 0f, -15f), Quaternion.identity);
			GameSceneInfo.MeteoCount--;
			soundManager.SendMessage("PlaySoundEffect", meteoSound);
			// During the wait, enemies keep spawning and a failure reported in this window sends
			// the player to state 17 before success is set.
			yield return new WaitForSeconds(3f);
			successCount = 1;
		}
	}

	public void InitUseItemFire()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("另一个是增加武器威力攻击的道具.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
		player.SetAnimation("run_attack");
		player.SetBullet(true);
		player.SetMoveTo(appearPoint[2].transform.position.x);
		successCount = 0;
		failCount = 0;
		nowTime = 0;
		enemySpawnTime = 0.5f;
		// Grants exactly one use of the fire item, which UseFire takes away.
		GameSceneInfo.SlowCount = 1;
	}

	public void UpdateUseItemFire()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("一时间强化武器\n可消灭敌人。.");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 2;
					player.SetMove(true);
					player.SetBullet(true);
					HUDcontrol.SetDescriptionPanel(false);
					HUDcontrol.SetTouchBtnPos( new Vector2( 466, -222 ) );
					HUDcontrol.SetEnable(true);
				}
			}
		}
		else if (phaseCount == 2)
		{
			if (nowTime >= enemySpawnTime)
			{
				var rand = JTool.GetRandom(4);
				var obj = Instantiate(enemy, appearPoint[rand].transform.position, Quaternion.identity)as GameObject;
				obj.SendMessage("SetSuccessCheck", false);
				nowTime = 0;
			}
			nowTime += Time.deltaTime;
			
			var sumCount = successCount + failCount;
			if (sumCount >= 1)
			{
				// Unlike the meteor step, enemies are not cleared here; success must be reported
				// by other objects, since UseFire does not set successCount.
				player.SetMove(false);
				if (successCount >= 1)
				{
					phaseCount = 3;
					HUDcontrol.SetDescriptionPanel(true);
					HUDcontrol.SetActiveTouchBtn(true);
					HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
					HUDcontrol.SetDescriptionText("做得很好.");
				}
				else if (failCount >= 1)
				{
					// Turns the boosted shot off before the retry, because InitUseItemFire does
					// not reset it.
					player.SendMessage("MaxShot", false);
					nextState = 17;
				}
			}
		}
		else if (phaseCount == 3)
		{
			if (TouchBtnPush == true)
			{
				TouchBtnPush = false;
				if (MessageFinish == false)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					nextState = 16;
				}
			}
		}
	}

	/// <summary>
	/// Hides the touch button, takes one use from SlowCount and switches the player to boosted
	/// shots until failure turns them off.
	/// </summary>
	public void UseFire()
	{
		HUDcontrol.SetActiveTouchBtn(false);
		GameSceneInfo.SlowCount--;
		player.SendMessage("MaxShot", true);
	}

	public void InitFinish()
	{
		phaseCount = 0;
		HUDcontrol.SetDescriptionText("辛苦了可获得教程奖励.");
		HUDcontrol.SetTouchBtnPos( new Vector2( 262, -100 ) );
	}
	
	public void UpdateFinish()
	{
		var num0 = true;
		if (phaseCount == 0)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					phaseCount = 1;
					HUDcontrol.SetDescriptionText("参考为了获得高分\n捉的敌人越多越有利。.");
				}
			}
		}
		else if (phaseCount == 1)
		{
			if (TouchBtnPush==num0)
			{
				TouchBtnPush = false;
				if (!MessageFinish)
				{
					HUDcontrol.SetDescriptionTextFull();
				}
				else
				{
					// Marks the tutorial as done in memory and stores it through FileManager, then
					// sets the home UI to start on the rank screen before the scene load leaves
					// this object.
					FinishTutorial = true;
					FileManager.AddInt("FinishTutorial", 1);
					IsTutorial = false;
					UIControl.StartUIState = EUIState.eUIS_Rank;
					Application.LoadLevel("HomeScene");
				}
			}
		}
	}
}

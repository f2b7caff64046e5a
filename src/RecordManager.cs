/*
 * Tracks one run's score and money and writes the end-of-run figures into
 * MyInfo.gRecentGameResultInfo. Gameplay code adds points and money through the Add methods.
 * Update closes combos after a quiet period and, each frame, republishes the running score and
 * money to GameSceneInfo through JTool.EncryptInt. ReportResult turns the totals into the result
 * record, and the Kill, Boss, Obstacle and Event methods bump its counters directly.
 */
using UnityEngine;

[System.Serializable]
public class RecordManager : MonoBehaviour {

	public HUDControl HUDcontrol;

	public bool isCombo ;
	public int comboCount;
	public float comboPoint;
	public float nowComboTime;
	public float comboCheckTime;
		
	public float startTime;
	public float pointEnemy;
	public float pointObstacle;


	public float moneyCoin;
	public float moneyJewel;

	public GameObject comboEffect;
	public GameObject obstacleEffect;

	/// <summary>
	/// Clears the previous result record before any counter can be incremented this run.
	/// </summary>
	public virtual void Awake () {
		InitRecord();
	}

	public virtual void Start () {

		isCombo = false;
		comboCount = 0;
		comboPoint = 0;
		nowComboTime = 0;
		comboCheckTime = GameSceneInfo.ComboCheckTime;

		pointEnemy = 0;
		pointObstacle = 0;

		moneyCoin = 0;
		moneyJewel = 0;

		startTime = Time.time;
	}

	public virtual void Update () {
		
		if (isCombo == true) {
			// A combo ends once no enemy kill has reset the timer for comboCheckTime seconds.
			if (nowComboTime > comboCheckTime) {
				if (comboCount > 1) {
					float totalPoint = 0;
					float delPoint = 0;
					// The bonus is the combo pool scaled by 10% per hit, so three kills worth 100
					// give comboPoint 60 and totalPoint 60 × 1.3 = 78. Both percentage boosts use
					// this base, so a skill boost of 10 adds 7.8. The bonus comes on top of the
					// points each kill already added.
					totalPoint = comboPoint * ( 1 + comboCount * 0.1f);
					if (GameSceneInfo.SA_IncComboScore > 0) {
						delPoint += totalPoint * GameSceneInfo.SA_IncComboScore * 0.01f;
					}

					if (GameSceneInfo.PlayerType == ePlayerType.Witch) {
						delPoint += totalPoint * GameSceneInfo.PlayerSpecialAbility * 0.01f;
					}

					totalPoint += delPoint;
					pointEnemy += totalPoint;
					HUDcontrol.Combo(comboCount, (int)totalPoint);
				}
				// A lone kill (count 1) gets no bonus, and the combo is simply cleared.
				isCombo = false;
				comboCount = 0;
				comboPoint = 0;
				nowComboTime = 0;
			}
			nowComboTime += Time.deltaTime;
		}

		// Score is a tenth of the distance plus enemy and obstacle points, so distance 1500, enemy
		// 300 and obstacle 50 give 500.
		int newScore = (int)(JTool.DecryptFloat(GameSceneInfo.PlayDistance)* 0.1f + pointEnemy + pointObstacle);
		GameSceneInfo.PlayScore = JTool.EncryptInt(newScore);
		int newMoney = (int)(moneyCoin + moneyJewel);
		GameSceneInfo.PlayMoney = JTool.EncryptInt(newMoney);
	}

	/// <summary>
	/// Each kill restarts the combo timer, adds a fifth of its points to the combo pool and adds
	/// its full points to pointEnemy. The text effect starts from the second hit.
	/// </summary>
	public virtual void AddScoreEnemy (PointResult pr) {
		if (isCombo == false) {
			isCombo = true;
			comboCount = 0;
			comboPoint = 0;
		}
		nowComboTime = 0;
		comboCount += 1;
		comboPoint += pr.point * 0.2f;
		if(comboCount >= 2){
			GameObject combo = (GameObject)Instantiate(comboEffect, pr.position, Quaternion.identity);
			combo.SendMessage("SetText", comboCount + "Combo");
		}

		// Rabbit earns coins worth PlayerSpecialAbility percent of the points, e.g. ability 5 on
		// 200 points gives 10.
		if (GameSceneInfo.PlayerType == ePlayerType.Rabbit) {
			moneyCoin += pr.point * GameSceneInfo.PlayerSpecialAbility * 0.01f;
		}

		pointEnemy += pr.point;
	}

	/// <summary>
	/// Boss points count for score and Rabbit coins but never join a combo.
	/// </summary>
	public virtual void AddScoreBoss (int point) {	
		if (GameSceneInfo.PlayerType == ePlayerType.Rabbit) {
			moneyCoin += (float)point * GameSceneInfo.PlayerSpecialAbility * 0.01f;
		}

		pointEnemy += point;
	}

	public virtual void AddScoreObstacle (int point) {

		// SA_IncObstacleScore is a flat amount added per obstacle, not a percentage.
		if (GameSceneInfo.SA_IncObstacleScore > 0) {
			pointObstacle += GameSceneInfo.SA_IncObstacleScore;
		}

		pointObstacle += point;
	}

	public virtual void AddScoreObstacle (PointResult pr) {
		float obstaclePoint = pr.point;
		if (GameSceneInfo.SA_IncObstacleScore > 0) {
			obstaclePoint += GameSceneInfo.SA_IncObstacleScore;
		}


		// The popup shows the boosted value truncated to an int.
		GameObject obs = (GameObject)Instantiate(obstacleEffect, pr.position, Quaternion.identity);
		obs.SendMessage("SetText", "+" + (int)obstaclePoint);

		pointObstacle += obstaclePoint;
	}

	public virtual void AddMoneyCoin (int point) {
		moneyCoin += point;
	}
	
	public virtual void AddMoneyJewel (int point) {
		moneyJewel += point;
	}

	public virtual void InitRecord () {
		MyInfo.gRecentGameResultInfo.Init();
	}

	public virtual void ReportResult () {
		MyInfo.gRecentGameResultInfo.mPlayCnt = JTool.EncryptInt(1);

		// Seconds since Start, truncated.
		int playTime = (int)(Time.time-startTime);

		MyInfo.gRecentGameResultInfo.mPlayTime = JTool.EncryptInt(playTime);
		int playDistance = (int)JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		MyInfo.gRecentGameResultInfo.mDistance = JTool.EncryptInt(playDistance);
		// Money counts coins and jewels together, while mCristal holds jewels alone.
		int playMoney = (int)(moneyCoin + moneyJewel);
		MyInfo.gRecentGameResultInfo.mMoney = JTool.EncryptInt(playMoney);
		int playJewel = (int)(moneyJewel);
		MyInfo.gRecentGameResultInfo.mCristal = JTool.EncryptInt(playJewel); 
		
		// mRecord uses the same formula as the live score, mScore leaves out distance, and mExp is
		// the distance part alone. Distance 1500 with 350 points gives 500, 350 and 150.
		int totalScore = (int)(JTool.DecryptFloat(GameSceneInfo.PlayDistance)* 0.1f + pointEnemy + pointObstacle);
		
		MyInfo.gRecentGameResultInfo.mRecord = JTool.EncryptInt(totalScore);
		int playScore = (int)(pointEnemy + pointObstacle);
		MyInfo.gRecentGameResultInfo.mScore = JTool.EncryptInt(playScore);
		int playExp = (int)(JTool.DecryptFloat(GameSceneInfo.PlayDistance)* 0.1f);
		MyInfo.gRecentGameResultInfo.mExp = JTool.EncryptInt(playExp);
	}

	
	/// <summary>
	/// Counters are named differently from their methods. KillEnemySythe updates mDeathCardKill,
	/// KillEnemyHat updates mDishKill, the Worm methods update the Bug fields, EventCoinRush
	/// updates mEventCoinSeekerCnt and VsBossWin updates mFriendWinCnt.
	/// </summary>
	public virtual void KillEnemyCard () {
		MyInfo.gRecentGameResultInfo.mEnlistedCardKill = MyInfo.gRecentGameResultInfo.mEnlistedCardKill + 1;
	}
	public virtual void KillEnemySythe () {
		MyInfo.gRecentGameResultInfo.mDeathCardKill = MyInfo.gRecentGameResultInfo.mDeathCardKill + 1;
	}
	public virtual void KillEnemyEgg () {
		MyInfo.gRecentGameResultInfo.mEggKill = MyInfo.gRecentGameResultInfo.mEggKill + 1;
	}
	public virtual void KillEnemyFrog () {
		MyInfo.gRecentGameResultInfo.mFrogKill = MyInfo.gRecentGameResultInfo.mFrogKill + 1;
	}
	public virtual void KillEnemyHat () {
		MyInfo.gRecentGameResultInfo.mDishKill = MyInfo.gRecentGameResultInfo.mDishKill + 1;
	}
	public virtual void KillEnemyJoker () {
		MyInfo.gRecentGameResultInfo.mJokerKill = MyInfo.gRecentGameResultInfo.mJokerKill + 1;
	}
	
	public virtual void KillEnemyKnight () {
	}

	public virtual void BossSuccessQueen () {
		MyInfo.gRecentGameResultInfo.mBossQueenSuccess = MyInfo.gRecentGameResultInfo.mBossQueenSuccess + 1;
	}
	public virtual void BossSuccessRabbit () {
		MyInfo.gRecentGameResultInfo.mBossRabbitSuccess = MyInfo.gRecentGameResultInfo.mBossRabbitSuccess + 1;
	}
	public virtual void BossSuccessKing () {
		MyInfo.gRecentGameResultInfo.mBossKingSuccess = MyInfo.gRecentGameResultInfo.mBossKingSuccess + 1;
	}
	public virtual void BossSuccessWorm () {
		MyInfo.gRecentGameResultInfo.mBossBugSuccess = MyInfo.gRecentGameResultInfo.mBossBugSuccess + 1;
	}

	public virtual void BossFailQueen () {
		MyInfo.gRecentGameResultInfo.mBossQueenFailure = MyInfo.gRecentGameResultInfo.mBossQueenFailure + 1;
	}
	public virtual void BossFailRabbit () {
		MyInfo.gRecentGameResultInfo.mBossRabbitFailure = MyInfo.gRecentGameResultInfo.mBossRabbitFailure + 1;
	}
	public virtual void BossFailKing () {
		MyInfo.gRecentGameResultInfo.mBossKingFailure = MyInfo.gRecentGameResultInfo.mBossKingFailure + 1;
	}
	public virtual void BossFailWorm () {
		MyInfo.gRecentGameResultInfo.mBossBugFailure = MyInfo.gRecentGameResultInfo.mBossBugFailure + 1;
	}

	public virtual void ObstacleDestroy () { 
		MyInfo.gRecentGameResultInfo.mObstacleKill = MyInfo.gRecentGameResultInfo.mObstacleKill + 1;
	}
	public virtual void ObstacleAttack () {
		MyInfo.gRecentGameResultInfo.mObstacleAttackCnt = MyInfo.gRecentGameResultInfo.mObstacleAttackCnt + 1;
	}

	public virtual void EventCoinRush () {
		MyInfo.gRecentGameResultInfo.mEventCoinSeekerCnt = MyInfo.gRecentGameResultInfo.mEventCoinSeekerCnt + 1;
	}
	public virtual void EventCoinBox () {
		MyInfo.gRecentGameResultInfo.mEventBoxCnt = MyInfo.gRecentGameResultInfo.mEventBoxCnt + 1;
	}
	
	public virtual void VsBossWin () {
		MyInfo.gRecentGameResultInfo.mFriendWinCnt = MyInfo.gRecentGameResultInfo.mFriendWinCnt + 1;
	}

	public virtual void Main () {}
}

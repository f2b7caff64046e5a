using System;

/// <summary>
/// game에서 myInfo가 update되었다.
/// 이 update된 정보를 server에게 update 요청하자.
/// </summary>

[Serializable]
public class UpdateGameResultInfo
{
	// 캐릭터 Type -> (캐릭터 변경할 때마다 평균하여 유지되도록 ... )

	public int mCharType;					// 캐릭 타입
	public int mCash;						// 피버타임 or 이벤트 or 구매한 돈
	public int mMoney;						// 인게임에서 획득한 코인
	public int mCoin;						// 에너지 코인 (게임 시작할 때 소모)
	public short mLevel;					// 유저 레벨 (AddExp에서 처리 한다.)
	public int mExp;						// 유저 경험치
	public int mTicket;						// 티켓 레벨
	public int mTicketExp;					// 티켓의 경험치 -> ticket의 경우 게임 중에 오르는 경험치로 인해 레벨업을 하면 업데이트
	public int mBestRecord;					// 기록
	public int mBestDistance;				// 기록
	public int mWeekBestRecord;				// 기록
	public int mBeforeBestRecord;			// 기록
	public int mRecentRecord;				// 기록
	public int mPlayTime;					// 총 게임 시간
	public int mPlayCnt;					// 게임 실행 횟수
	public int mBestRecordCnt;		//최고 기록 획득 횟수
	public int mFirstRecordCnt;		//최초 기록 획득 횟수

	public int mDistance;					// 총 이동거리
	public int mScore;						// 점수
	public int mEnlistedCardKill;			// 처치한 카드 수(졸)
	public int mDeathCardKill;				// 처치한 카드 수(사)
	public int mFrogKill;					// 개구리 처치 횟수
	public int mDishKill;					// 식기 처치 횟수
	public int mEggKill;					// 달걀 처치 횟수
	public int mJokerKill;					// 조커 처치 횟수
	public int mBossQueenSuccess;			// 보스 처치 성공
	public int mBossQueenFailure;			// 보스 처치 실패
	public int mBossRabbitSuccess;			// 보스 처치 성공
	public int mBossRabbitFailure;			// 보스 처치 실패
	public int mBossKingSuccess;			// 보스 처치 성공
	public int mBossKingFailure;			// 보스 처치 실패
	public int mBossBugSuccess;				// 보스 처치 성공
	public int mBossBugFailure;				// 보스 처치 실패
	public int mObstacleAttackCnt;			// 장애물 공격 횟수
	public int mObstacleKill;				// 장애물 처치 횟수
	public int mEventCoinSeekerCnt;			// 이벤트 1 - 코인찾기 실행 횟수
	public int mEventBoxCnt;				// 이벤트 2 - 보물상자 실행 횟수
	public int mCristal;					// 크리스탈
	public int mVersusFriendCnt;			// 대난투 횟수
	public int mFriendWinCnt;				// 대난투 승리 횟수



	public UpdateGameResultInfo()
	{
		Init();
	}

	/// <summary>
	/// Virtual so that subclasses can extend the reset. The constructor calls it, so every new
	/// object begins zeroed.
	/// </summary>
	public virtual void Init()
	{
		mCharType = 0;
		mCash = 0;
		mMoney = 0;
		mCoin = 0;
		mLevel = 0;
		mExp =0;
		mTicket  = 0;
		mTicketExp = 0;
		mBestRecord = 0;
		mBestDistance = 0;
		mWeekBestRecord = 0;
		mBeforeBestRecord = 0;
		mRecentRecord = 0;

		mPlayTime = 0;
		mPlayCnt = 0;
		mBestRecordCnt = 0;
		mFirstRecordCnt = 0;
		mDistance = 0;
		mScore = 0;
		mEnlistedCardKill = 0;
		mDeathCardKill = 0;
		
		mFrogKill = 0;
		mDishKill = 0;
		mEggKill = 0;
		mJokerKill = 0;
		
		mBossQueenSuccess = 0;
		mBossQueenFailure = 0;
		mBossRabbitSuccess = 0;
		mBossRabbitFailure = 0;
		mBossKingSuccess = 0;
		mBossKingFailure = 0;
		mBossBugSuccess = 0;
		mBossBugFailure = 0;
		
		mObstacleAttackCnt = 0;
		mObstacleKill = 0;
		
		mEventCoinSeekerCnt = 0;
		mEventBoxCnt = 0;

		mCristal = 0;

		mVersusFriendCnt = 0;
		mFriendWinCnt = 0;
		
	}
}

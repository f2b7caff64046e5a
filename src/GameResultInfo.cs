using System;

[Serializable]
	public struct GameResultInfo
	{
		public int mRecord;					// 기록
		public int mPlayTime;				// 총 게임 시간
		public int mPlayCnt;				// 게임 실행 횟수
		public int mDistance;				// 총 이동거리
		public int mScore;					// 점수
		public int mExp;					// 경험치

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

		public int mMoney;						// 인게임에서 획득한 코인 수
		public int mCristal;					// 크리스탈
		public int mFriendWinCnt;				// 대난투 승리 횟수
			
			

		/// <summary>
		/// Zeroes every counter. A struct made with default also starts at zero, so Init matters
		/// mainly when an instance is reused.
		/// </summary>
		public void Init()
		{
			mRecord = 0;
			mPlayTime = 0;
			mPlayCnt = 0;
			mDistance = 0;
			mScore = 0;
			mExp = 0;
		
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

			mMoney = 0;
			mCristal = 0;
			mFriendWinCnt = 0;
		}		

		/// <summary>
		/// Decodes only these eight fields, while the kill and boss counters are used as they are.
		/// It should run once per received result, because a second run would decode the values
		/// again.
		/// </summary>
		public void Decrypt()
		{
			mPlayCnt = Define.DecryptInt(mPlayCnt);
			mPlayTime = Define.DecryptInt(mPlayTime);
			mDistance = Define.DecryptInt(mDistance);
			mMoney = Define.DecryptInt(mMoney);
			mCristal = Define.DecryptInt(mCristal);
			mRecord = Define.DecryptInt(mRecord);
			mScore = Define.DecryptInt(mScore);
			mExp = Define.DecryptInt(mExp);
		}
	}

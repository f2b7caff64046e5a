using System;
using UnityEngine;

[Serializable]										
	public struct UserInfo
	{
		// 변수 update 및 계산은 logic 클래스에서 일괄적으로 처리한다.

		// (플레이어를 구분짓는 명확한 변수 ex) id, password)
		public long mUserID; //phpMyAdmin이 BIGINT선언시 서버에서 아이디는 C#에선 Int64로 취급해야함
		/// <summary>
		/// These three fields hold encoded values. Reading them directly gives the encoded form,
		/// not the balance.
		/// </summary>
		private int mCash;							// 코인 - 소모성 재화
		private int mMoney;							// 다이아 - 게임시 획득하는 재화
		private int mCoin;							// 크리스탈 - 게임과 관련된 유료 재화

		public System.DateTime mCoinLastRefreshTime;//마지막 코인 갱신시간 (UTC 기준)

		public string mNickname;					// 유저 별명(게임별)
		public long mPlatformUserID;				// platform user id
		public string mPlatformNickname;			// platform user nickname
		public string mProfileImageUrl;				// 프로필 URL : https://platform.kakao.com/api/v1/user/get_profile?user_id=${USER_ID}
		public bool mMsgBlocked;					// 매시지 차단
		public bool mKakaoMsgBlocked;				// 카카오 매시지 차단

		private int mLevel;							// 유저 레벨 : (추가된 경험치로)레벨을 계산한다.
		public int mExp;							// 유저 경험치

		private int mTicket;						// 티켓 레벨 
		public int mTicketExp;						// 티켓 경험치 : (추가된 경험치로)레벨을 계산한다.

		public DateTime mAttendanceDateTime;		// 출석체크 갱신 일자
		public byte mAttendanceCnt;					// 출석체크 카운트

		private int mBestRecord;					// 최고 기록
		private int mBestDistance;					// 최고 거리
		private int mWeekBestRecord;				// 이번주 최고 기록
		private int mBeforeBestRecord;				// 지난주 최고 기록
		private int mRecentRecord;					// 최근 기록
		public int mTotalPlayTime;					// 총 게임 시간
		public int mTotalPlayCnt;					// 게임 실행 횟수
		public int mBestRecordCnt;		//최고 기록 획득 횟수
		public int mFirstRecordCnt;		//최초 기록 획득 횟수

		public int mTotalDistance;					// 총 이동거리
		public int mTotalScore;						// 점수
		public int mEnlistedCardKill;				// 처치한 카드 수(졸)
		public int mDeathCardKill;					// 처치한 카드 수(사)
		public int mFrogKill;						// 개구리 처치 횟수
		public int mDishKill;						// 식기 처치 횟수
		public int mEggKill;						// 달걀 처치 횟수
		public int mJokerKill;						// 조커 처치 횟수
		
		public int mBossQueenSuccess;				// 보스 처치 성공
		public int mBossQueenFailure;				// 보스 처치 실패
		public int mBossRabbitSuccess;				// 보스 처치 성공
		public int mBossRabbitFailure;				// 보스 처치 실패
		public int mBossKingSuccess;				// 보스 처치 성공
		public int mBossKingFailure;				// 보스 처치 실패
		public int mBossBugSuccess;					// 보스 처치 성공
		public int mBossBugFailure;					// 보스 처치 실패
		public int mObstacleAttackCnt;				// 장애물 공격 횟수
		public int mObstacleKill;					// 장애물 처치 횟수

		public int mEventCoinSeekerCnt;				// 이벤트 1 - 코인찾기 실행 횟수
		public int mEventBoxCnt;					// 이벤트 2 - 보물상자 실행 횟수

		public int mTotalMoney;						// 인게임에서 획득한 다이아(dia) 수	
		public int mTotalCristal;					// 크리스탈

		public int mUseMoney;						// 코인 사용량 (누적)
		public int mUseCash;						// 다이아 사용량 (누적)
		public int mInviteFriendCnt;				// 친구 초대 횟수
		public int mBoastCnt;						// 자랑하기 횟수
		public int mVersusFriendCnt;				// 대난투 횟수
        public int mFriendWinCnt;					// 대난투 승리 횟수
		
		public bool mTutorial;						// 튜토리얼 완료 체크(startscene에서 튜토리얼할 때)
		public bool mReview;						// 평가 
		public bool mWeekReward;					// 주간 보상 놔누기
		
		// 런타임에만 유지됨
		public void Init()
		{
			// 로그인 한경우는 다음 네트워크 상에서 받아 오게 된다. (LoginMessage)
			// 받아온 내용 중에 복호화 해야하는 것은 복호화 해서 사용하도록 한다.

			if (true == MyInfo.gUseNetwork)
			{	// 로그인 값으로 MyInfo.cs에서 받는다.
				// Zero is encoded so that GetCash and the other getters decode back to 0.
				mCash = Define.EncryptInt(0); // 피버타임 or 이벤트 or 구매한 돈
				mMoney = Define.EncryptInt(0); // 인게임에서 획득한 코인
				mCoin = Define.EncryptInt(0); // 에너지 코인 (게임 시작할 때 소모)
				mCoinLastRefreshTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);	//마지막 코인 갱신시간 (UTC 기준)

				mUserID = 0;
				mNickname = "unknown";
				mPlatformUserID = 0;
				mPlatformNickname = "platform_unknown";
				mProfileImageUrl = String.Empty;
				
				mLevel = 0; // 유저 레벨 (AddExp에서 처리 한다.)
				mExp = 0;	// 유저 경험치

				mTicket = 0; // 티켓 레벨
				mTicketExp = 0; // 티켓의 경험치

				mAttendanceDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);//출석체크 업데이트 시간
				mAttendanceCnt = 0;//출석체크 횟수
				
				mBestRecord = 0;
				mBestDistance = 0;
				mWeekBestRecord = 0;
				mBeforeBestRecord = 0;
				mRecentRecord = 0;
				mTotalPlayTime = 0;
				mTotalPlayCnt = 0;
				mBestRecordCnt = 0;
				mFirstRecordCnt = 0;
				
				mTotalDistance = 0;
				mTotalScore = 0;
		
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
				
				mTotalMoney = 0;
				mTotalCristal = 0;
				mUseMoney = 0;
				mUseCash = 0;
				mInviteFriendCnt = 0;
				mBoastCnt = 0;
				mVersusFriendCnt = 0;
				mFriendWinCnt = 0;
			}
			else
			{	// 로그인을 하지 않았다면 바로 PlayerPrefs.GetInt로부터 정보를 읽어들인다.
				// 로그인을 하지 않고도 게임 기록은 초최고기록까지 기록 되어 있어야 한다.
				mUserID = 0;
				// PlayerPrefs holds plain values (the labels and the result save them so); the fields
				// hold them encoded.
				mCash = Define.EncryptInt(PlayerPrefs.GetInt("mCash", 0));								//계정 정보가 없어서 키:mCash
				mMoney = Define.EncryptInt(PlayerPrefs.GetInt("mMoney", 0));							//계정 정보가 없어서 키:mMoney
				mCoin = Define.EncryptInt(PlayerPrefs.GetInt("mCoin", 5));							//계정 정보가 없어서 키:mCoin
				mCoinLastRefreshTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0); //마지막 코인 갱신시간 (UTC 기준), 서버관련이라 사용하지 않음

				mNickname = "测试号";
				mPlatformNickname = "Android";
				mProfileImageUrl = "http://profiles.example/user5.png";
				
				// Level is encoded the same way and decoded by GetLevel. The default of 1 is used
				// only when the key is missing.
				mLevel = Define.EncryptInt(PlayerPrefs.GetInt("mLevel", 1));						//유저 레벨
				mExp = PlayerPrefs.GetInt("mExp", 0); // 유저 경험치

				mTicket = Define.EncryptInt(PlayerPrefs.GetInt("mTicket", 0));					//티켓 레벨
				mTicketExp = PlayerPrefs.GetInt("mTicketExp", 10); // 티켓의 경험치 

				mAttendanceDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);						//출석체크 업데이트 시간, 마지막 접속이 동일 일자 인지 확인하는 목적으로 마지막 접속한 일자를 저장해둔다.
				mAttendanceCnt = (byte)0;										//처리하지 않음
																				
				mBestRecord = Define.EncryptInt(PlayerPrefs.GetInt("mBestRecord", 1));			//최고 점수
				mBestDistance = Define.EncryptInt(PlayerPrefs.GetInt("mBestDistance", 2));		//최고 거리
				mWeekBestRecord = Define.EncryptInt(PlayerPrefs.GetInt("mWeekBestRecord", 4)); //처리하지 않음
				mBeforeBestRecord = Define.EncryptInt(PlayerPrefs.GetInt("mBeforeBestRecord", 5));  //처리하지 않음
				mRecentRecord = Define.EncryptInt(PlayerPrefs.GetInt("mRecentRecord", 6)); //처리하지 않음

				// Some offline totals are fixed numbers and not read from PlayerPrefs.
				mTotalPlayTime = 7;	//처리하기 어려움
				mTotalPlayCnt = 8;			//처리하기 어려움
				mBestRecordCnt = PlayerPrefs.GetInt("mBestRecordCnt", 9); //처리하지 않음
				mFirstRecordCnt = PlayerPrefs.GetInt("mFirstRecordCnt", 10); //처리하지 않음

				mTotalDistance = 11;				//처리하지 않음
				mTotalScore = 12;							//처리하지 않음

				mEnlistedCardKill = PlayerPrefs.GetInt("mEnlistedCardKill", 13);	//처리하지 않음
				mDeathCardKill = PlayerPrefs.GetInt("mDeathCardKill", 14);			//처리하지 않음
				
				mFrogKill = PlayerPrefs.GetInt("mFrogKill", 15);						//처리하지 않음
				mDishKill = PlayerPrefs.GetInt("mDishKill", 16);						//처리하지 않음
				mEggKill = PlayerPrefs.GetInt("mEggKill", 17);						//처리하지 않음
				mJokerKill = PlayerPrefs.GetInt("mJokerKill", 18);					//처리하지 않음
				
				mBossQueenSuccess = PlayerPrefs.GetInt("mBossQueenSuccess", 19);	//처리하지 않음
				mBossQueenFailure = PlayerPrefs.GetInt("mBossQueenFailure", 20);	//처리하지 않음
				mBossRabbitSuccess = PlayerPrefs.GetInt("mBossRabbitSuccess", 21);	//처리하지 않음
				mBossRabbitFailure = PlayerPrefs.GetInt("mBossRabbitFailure", 22);	//처리하지 않음
				mBossKingSuccess = PlayerPrefs.GetInt("mBossKingSuccess", 23);		//처리하지 않음
				mBossKingFailure = PlayerPrefs.GetInt("mBossKingFailure", 24);		//처리하지 않음
				mBossBugSuccess = PlayerPrefs.GetInt("mBossBugSuccess", 25);	//처리하지 않음
				mBossBugFailure = PlayerPrefs.GetInt("mBossBugFailure", 26);	//처리하지 않음
				
				mObstacleAttackCnt = PlayerPrefs.GetInt("mObstacleAttackCnt", 27);	//처리하지 않음
				mObstacleKill = PlayerPrefs.GetInt("mObstacleKill", 28);				//처리하지 않음
				
				mEventCoinSeekerCnt = PlayerPrefs.GetInt("mEventCoinSeekerCnt", 29);	//처리하지 않음
				mEventBoxCnt = PlayerPrefs.GetInt("mEventBoxCnt", 30);						//처리하지 않음
				
				mTotalMoney += mMoney; // 인게임에서 획득한 다이아(dia) 수
				mTotalCristal = 32;	// 크리스탈 토탈 기록 (처리하지 않음)
				
				mUseMoney = 33;		// 코인 사용량 (누적)
				mUseCash = 34; 		// 다이아 사용량 (누적)
				mInviteFriendCnt = 0;	// 친구 초대 횟수
				mBoastCnt = 36;	// 자랑하기 횟수
				mVersusFriendCnt = PlayerPrefs.GetInt("mVersusFriendCnt", 37);	// 대난투 횟수
				mFriendWinCnt = PlayerPrefs.GetInt("mFriendWinCnt", 46);			// 대난투 승리 횟수
			}		

			// These flags are reset in both modes. Review is set later by other code.
			mMsgBlocked = false; // 쪽지 차단
			mKakaoMsgBlocked = false; // 카카오 쪽지 차단
			mTutorial = false; // 튜토리얼 완료 체크
			mReview = false; // 평가 (InitManager에서 세팅됨)
			mWeekReward = false;//주간 보상
		}

		/// <summary>
		/// Spends cash only when the balance covers the full amount. Otherwise it returns false and
		/// changes nothing.
		/// </summary>
		public bool SubtractCash(int subtractValue)
		{
			// 다이아 계산
			int temp = Define.DecryptInt(mCash);

			if (subtractValue > temp)
			{
				return false;
			}
			else
			{
				temp -= subtractValue;
				// 사용량에 대한 보상 체계
				MyInfo.gUserInfo.mUseCash += subtractValue;

				PlayerPrefs.SetInt("mUseCash", MyInfo.gUserInfo.mUseCash);

				mCash = Define.EncryptInt(temp);
				return true;
			}
		}

		/// <summary>
		/// Spending fails and leaves the balance unchanged when the amount is larger than the
		/// balance. Spending exactly the balance leaves 0.
		/// </summary>
		public bool SubtractMoney(int subtractValue)
		{
			// 코인 계산
			int temp = Define.DecryptInt(mMoney);

			if (subtractValue > temp)
				return false;
			else
			{
				temp -= subtractValue;
				mMoney = Define.EncryptInt(temp);
				return true;
			}
		}

		/// <summary>
		/// Same rule as SubtractMoney. A request above the balance returns false.
		/// </summary>
		public bool SubtractCoin(int subtractValue)
		{
			// 크리스탈 계산
			int temp = Define.DecryptInt(mCoin);

			if (subtractValue > temp)
				return false;
			else
			{
				temp -= subtractValue;
				mCoin = Define.EncryptInt(temp);
				return true;
			}
		}

		/// <summary>
		/// Decodes, adds and encodes again. A negative addValue lowers the balance without any
		/// check.
		/// </summary>
		public void AddCash(int addValue)
		{
			int temp =0;

			temp = Define.DecryptInt(mCash);
			temp += addValue;

			mCash = Define.EncryptInt(temp);
		}

		public void AddMoney(int addValue)
		{
			int temp = Define.DecryptInt(mMoney);
			temp += addValue;

			mMoney = Define.EncryptInt(temp);
		}
		
		public void AddCoin(int addValue)
		{
			int temp = Define.DecryptInt(mCoin);
			temp += addValue;

			mCoin = Define.EncryptInt(temp);
		}

		/// <summary>
		/// Setters encode a plain value. Never pass a value that is already encoded.
		/// </summary>
		public void SetCash(int setValue)
		{
			mCash = Define.EncryptInt(setValue);
		}
		
		public void SetMoney(int setValue)
		{
			mMoney = Define.EncryptInt(setValue);
		}
		
		public void SetCoin(int setValue)
		{
			mCoin = Define.EncryptInt(setValue);
		}
		
		/// <summary>
		/// Getters decode on every call, so callers always see plain numbers.
		/// </summary>
		public int GetCash()
		{
			return Define.DecryptInt(mCash);
		}
		
		public int GetMoney()
		{
			return Define.DecryptInt(mMoney);
			
		}
		
		public int GetCoin()
		{
			return Define.DecryptInt(mCoin);
		}

		/// <summary>
		/// Ticket level follows the same encode and decode pattern as the currencies.
		/// </summary>
		public void AddTicket(int addValue)
		{
			int temp = Define.DecryptInt(mTicket);
			temp += addValue;

			mTicket = Define.EncryptInt(temp);
		}

		public void SetTicket(int setValue)
		{
			mTicket = Define.EncryptInt(setValue);
		}
		
		/// <summary>
		/// Level is stored encoded, and GetLevel decodes it. BonusManager relies on GetLevel for
		/// its level table lookup.
		/// </summary>
		public void SetLevel(int setValue)
		{
			mLevel = Define.EncryptInt(setValue);
		}

		/// <summary>
		/// Record setters encode their values. The matching getters below decode them.
		/// </summary>
		public void SetBestRecord(int setValue)
		{
			mBestRecord = Define.EncryptInt(setValue);
		}
		
		public void SetBestDistance(int setValue)
		{
			mBestDistance = Define.EncryptInt(setValue);
		}
		
		public void SetWeekBestRecord(int setValue)
		{
			mWeekBestRecord = Define.EncryptInt(setValue);
		}
		
		public void SetBeforeBestRecord(int setValue)
		{
			mBeforeBestRecord = Define.EncryptInt(setValue);
		}
		
		public void SetRecentRecord(int setValue)
		{
			mRecentRecord = Define.EncryptInt(setValue);
		}
		
		public int GetTicket()
		{
			return Define.DecryptInt(mTicket);
		}

		public int GetLevel()
		{
			return Define.DecryptInt(mLevel);
		}
		
		public int GetBestRecord()
		{
			return Define.DecryptInt(mBestRecord);
		}
		
		public int GetBestDistance()
		{
			return Define.DecryptInt(mBestDistance);
		}
		
		public int GetWeekBestRecord()
		{
			return Define.DecryptInt(mWeekBestRecord);
		}
		
		public int GetBeforeBestRecord()
		{
			return Define.DecryptInt(mBeforeBestRecord);
		}
		
		public int GetRecentRecord()
		{
			return Define.DecryptInt(mRecentRecord);
		}
	}

// 네트워크 처리루틴
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PacketProcess : MonoBehaviour
{
	public NetworkProxy networkProxy;
	public ErrorProcess errorProcess;
	
	public int localEquipedCharType, localEquipedFriendType01, localEquipedFriendType02; 
	
	public int requestPurchaseCnt; 
	public int requestCnt; 		/**< 패킷 요청 수. */
	public int networkTryCnt;
	
	
	/** 재접속 후 보낼 패킷 저장 목록. */
	[NonSerialized]
	public static List<PacketInfo> packetQueue = new List<PacketInfo>();
	/// <summary>
	/// Purchase and ordinary request counts are summed so game start waits while either kind of
	/// reply is outstanding.
	/// </summary>
	public virtual int GetRequestCnt() { return requestPurchaseCnt+requestCnt; }
	public virtual void IncreaseRequest() { requestCnt++; }
	public virtual void DecreaseRequest() { requestCnt--; }
	
	/**
	 * 보낼 패킷을 목록에 추가한다.
	 * 지원 프로토콜: CS_R_END_GAME, CS_R_USE_ITEM, CS_R_UPDATE_ROLLBOOK
	 */
	public virtual void AddPacketQueue(int protocolID, byte[] data, int size)
	{
		// Only these three protocols are kept for resend after a reconnect; any other protocol
		// that fails to send is dropped.
		switch(protocolID)
		{
		case 7: // CS_R_END_GAME
		case 8: // CS_R_USE_ITEM
		case 21: // CS_R_UPDATE_ROLLBOOK
			PacketInfo info = new PacketInfo();
			info.mProtocolID = protocolID;
			info.mSize = size;
			// The copy is one byte longer than size, so the queued buffer ends in a zero byte;
			// only size bytes are sent on flush.
			info.mData = new byte[size+1];
			if (0 < size) Buffer.BlockCopy(data, 0, info.mData, 0, size); // an empty body comes as null
			packetQueue.Add(info);
			break;
		}
	}
	/**
	 * 목록의 패킷을 전송하고 전송된 패킷을 목록에서 삭제한다.
	 */
	public virtual void FlushPacketQueue()
	{
		while(0 < packetQueue.Count)
		{
			// Packets are resent oldest first; a failed send stops the flush so later packets
			// never overtake an earlier one, and the packet stays at the head (not queued again).
			if (networkProxy.SendPacket(packetQueue[0].mProtocolID, packetQueue[0].mData, packetQueue[0].mSize))
			{
				packetQueue.RemoveAt(0);
			}
			else
			{
				OnReconnect();
				break;
			}
		}
	}
	
	/**
	 * 서버로 패킷을 전송한다.
	 * 네트워크가 연결되지 않은 상태면 false를 반환.
	 */
	public virtual bool SendPacket(int protocolID, byte[] data, int size)
	{
		bool bRet;
		// A failed send queues the packet (if its protocol qualifies) and starts a reconnect, so
		// callers only see false and must not queue it again.
		if (false == networkProxy.SendPacket(protocolID, data, size))
		{
			AddPacketQueue(protocolID, data, size);
			OnReconnect();
			bRet = false;
		}
		else
			bRet = true;
		return bRet;
	}
	public virtual void OnOkRestartScene()
	{
		HomeSceneMain.RestartScene();
	}
	// 초기 셋업.
	public virtual void Awake()
	{
		MyInfo.gPacketProcess = this;
		requestPurchaseCnt = 0;
	}
	public virtual void Start()
	{
		networkProxy = MyInfo.gNetworkProxy;
		networkProxy.m_packetProcessObj = this.gameObject;
	}
	
	
	// 에러코드
	public virtual void OnError(int nError)
	{
	}
	
	/**
	 * 문자열을 바이트 배열로 변환한다.
	 * 문자열이 바이트배열 끝에서 NULL로 종료된 형태로 만들어 준다.
	 */
	public byte[] StringToBytes(string str)
	{
		Debug.Log(str);
		// The array is one byte longer than the string and the last byte stays zero, giving a
		// terminated string; each char is cut to its low byte, so only single-byte characters
		// survive. Example: "ab" becomes 61 62 00.
		byte[] datat = new byte[str.Length+1];
		for(int i=0 ; i<str.Length ; i++) datat[i] = (byte)str[i];
		return datat;
	}
	/** 네트워크 접속 확인. ==> 로그인 */
	public virtual void OnConnect()
	{
		UIControl.ProgressOff();
		send_CS_R_LOGIN(MyInfo.gUserInfo.mPlatformUserID, 0);
	}
	/** 네트워크 접속 시간초과. ==> 재접속 */
	public virtual void OnConnectTimeout()
	{
		UIControl.ProgressOff();
		OnReconnect();
	}
	public virtual void OnReconnect()
	{
		OnReconnectYes();
	}
	public virtual void OnReconnectYes()
	{
		UIControl.ProgressOn(0);
		networkProxy.Reconnect();
	}
	public virtual void OnReconnectNo()
	{
		MyInfo.gbGameQuit = true;
		Application.Quit();
	}
	public virtual bool send_CS_R_LOGIN(long lPlatformUserID, long lPhoneID)
	{
		byte[] bytesUUID = StringToBytes(SystemInfo.deviceUniqueIdentifier.ToString());
		
		// Layout: user ID at 0 (8 bytes), phone ID at 8 (8 bytes), length byte at 16, identifier
		// from 17; a 58-byte packet leaves 41 bytes for the identifier including its terminator.
		int size = 58;
		byte[] packetData = new byte[size];
		Buffer.BlockCopy(BitConverter.GetBytes(lPlatformUserID), 0, packetData, 00, 8);
		Buffer.BlockCopy(BitConverter.GetBytes(lPhoneID), 0, packetData, 8, 8);
		// The stored length counts the terminating zero byte.
		packetData[16] = (byte)bytesUUID.Length;
		Buffer.BlockCopy(bytesUUID, 0, packetData, 17, bytesUUID.Length);
		SendPacket(1, packetData, size);
		// The result of the send is not passed on; this method always returns false.
		return false;
	}
	public virtual void recv_CS_R_LOGIN(byte[] data)
	{
		int nError = BitConverter.ToInt32(data, 0);
		if (nError == 0) 
		{
			if (MyInfo.gbFirstLogin) HomeSceneMain.SetNextLoginState();
			else HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoadUserInfo);
		}
		else
		{
			ErrorProcess.OnPacketError(1, nError);
		}
	}
	public virtual bool send_CS_R_USERINFO()
	{
		return SendPacket(2, null, 0);
	} 
	/// <summary>
	/// Profile values come from PlayerPrefs rather than the reply; each default is what a new
	/// install starts with, e.g. 5 coins (Define.MAX_DEFAULT_COIN, as in UserInfo.Init) and
	/// level 1.
	/// </summary>
	public virtual void recv_CS_R_USERINFO()
	{
		MyInfo.gUserInfo.mUserID = 0;
		MyInfo.gUserInfo.SetCash(PlayerPrefs.GetInt("mCash", 0));
		MyInfo.gUserInfo.SetMoney(PlayerPrefs.GetInt("mMoney", 0));
		MyInfo.gUserInfo.SetCoin(PlayerPrefs.GetInt("mCoin", 5));
		// If the key is absent, the current time is used, so the coin refresh clock starts at
		// first load.
		MyInfo.gUserInfo.mCoinLastRefreshTime = DateTime.Parse(PlayerPrefs.GetString("mCoinLastRefreshTime", DateTime.Now.ToString())); 
		localEquipedCharType = PlayerPrefs.GetInt("EquipedCharType", 1);
		localEquipedFriendType01 = PlayerPrefs.GetInt("EquipedFriendType01", 0);
		localEquipedFriendType02 = PlayerPrefs.GetInt("EquipedFriendType02", 0);
		MyInfo.gUserInfo.mMsgBlocked = true;
		MyInfo.gUserInfo.SetLevel(PlayerPrefs.GetInt("mLevel", 1));
        MyInfo.gUserInfo.mExp = PlayerPrefs.GetInt("mExp", 0);
		MyInfo.gUserInfo.SetTicket(PlayerPrefs.GetInt("mTicket", 0));
		MyInfo.gUserInfo.mTicketExp = PlayerPrefs.GetInt("mTicketExp", 10);
		// Attendance starts at the Unix epoch with zero count, so the first roll-book reply is
		// always newer.
		MyInfo.gUserInfo.mAttendanceDateTime = new DateTime(1970,1,1,0,0,0,0); // 출석 정보.
		MyInfo.gUserInfo.mAttendanceCnt = 0;
		MyInfo.gUserInfo.SetBestRecord(PlayerPrefs.GetInt("mBestRecord", 0));
		MyInfo.gUserInfo.SetBestDistance(PlayerPrefs.GetInt("mBestDistance", 0));
		MyInfo.gUserInfo.SetWeekBestRecord(PlayerPrefs.GetInt("mWeekBestRecord", 0));
		MyInfo.gUserInfo.SetBeforeBestRecord(PlayerPrefs.GetInt("mBeforeBestRecord", 0));
		MyInfo.gUserInfo.SetRecentRecord(PlayerPrefs.GetInt("mRecentRecord", 0));
		MyInfo.gUserInfo.mTotalPlayTime = PlayerPrefs.GetInt("mTotalPlayTime", 0);
		MyInfo.gUserInfo.mTotalPlayCnt = PlayerPrefs.GetInt("mTotalPlayCnt", 0);
		MyInfo.gUserInfo.mBestRecordCnt = PlayerPrefs.GetInt("mBestRecordCnt", 0);
		MyInfo.gUserInfo.mFirstRecordCnt = PlayerPrefs.GetInt("mFirstRecordCnt", 0);
		MyInfo.gUserInfo.mTotalDistance = PlayerPrefs.GetInt("mTotalDistance", 0);
		MyInfo.gUserInfo.mTotalScore = PlayerPrefs.GetInt("mTotalScore", 0);
		MyInfo.gUserInfo.mEnlistedCardKill = PlayerPrefs.GetInt("mEnlistedCardKill", 0);
		MyInfo.gUserInfo.mDeathCardKill = PlayerPrefs.GetInt("mDeathCardKill", 0);
		MyInfo.gUserInfo.mFrogKill = PlayerPrefs.GetInt("mFrogKill", 0);
		MyInfo.gUserInfo.mDishKill = PlayerPrefs.GetInt("mDishKill", 0);
		MyInfo.gUserInfo.mEggKill = PlayerPrefs.GetInt("mEggKill", 0);
		MyInfo.gUserInfo.mJokerKill = PlayerPrefs.GetInt("mJokerKill", 0);
		MyInfo.gUserInfo.mBossQueenSuccess = PlayerPrefs.GetInt("mBossQueenSuccess", 0);
		MyInfo.gUserInfo.mBossQueenFailure = PlayerPrefs.GetInt("mBossQueenFailure", 0);
		MyInfo.gUserInfo.mBossRabbitSuccess = PlayerPrefs.GetInt("mBossRabbitSuccess", 0);
		MyInfo.gUserInfo.mBossRabbitFailure = PlayerPrefs.GetInt("mBossRabbitFailure", 0);
		MyInfo.gUserInfo.mBossKingSuccess = PlayerPrefs.GetInt("mBossKingSuccess", 0);
		MyInfo.gUserInfo.mBossKingFailure = PlayerPrefs.GetInt("mBossKingFailure", 0);
		MyInfo.gUserInfo.mBossBugSuccess = PlayerPrefs.GetInt("mBossBugSuccess", 0);
		MyInfo.gUserInfo.mBossBugFailure = PlayerPrefs.GetInt("mBossBugFailure", 0);
		MyInfo.gUserInfo.mObstacleAttackCnt = PlayerPrefs.GetInt("mObstacleAttackCnt", 0);
		MyInfo.gUserInfo.mObstacleKill = PlayerPrefs.GetInt("mObstacleKill", 0);
		MyInfo.gUserInfo.mEventCoinSeekerCnt = PlayerPrefs.GetInt("mEventCoinSeekerCnt", 0);
		MyInfo.gUserInfo.mEventBoxCnt = PlayerPrefs.GetInt("mEventBoxCnt", 0);
		MyInfo.gUserInfo.mTotalMoney = PlayerPrefs.GetInt("mTotalMoney", 0);
		MyInfo.gUserInfo.mTotalCristal = PlayerPrefs.GetInt("mTotalCristal", 0);
		MyInfo.gUserInfo.mUseMoney = PlayerPrefs.GetInt("mUseMoney", 0);
		MyInfo.gUserInfo.mUseCash = PlayerPrefs.GetInt("mUseCash", 0);
		MyInfo.gUserInfo.mInviteFriendCnt = PlayerPrefs.GetInt("mInviteFriendCnt", 0);
		MyInfo.gUserInfo.mBoastCnt = PlayerPrefs.GetInt("mBoastCnt", 0);
        MyInfo.gUserInfo.mVersusFriendCnt = PlayerPrefs.GetInt("mVersusFriendCnt", 0);
        MyInfo.gUserInfo.mFriendWinCnt = PlayerPrefs.GetInt("mFriendWinCnt", 0);
        MyInfo.gUserInfo.mTutorial = 1 == PlayerPrefs.GetInt("mTutorial", 1);
		
		HomeSceneMain.SetNextLoginState();
	}
	public virtual bool send_CS_R_ITEMLIST()
	{
		return SendPacket(3, null, 0);
	}
	public virtual void recv_CS_R_ITEMLIST()
	{
		int itemType=0, capacity=0;
		short bonusAbilityType=0;
		int bonusAbilityValue=0;
		MyInfo.gCharInventory.Init();
		MyInfo.gFriendInventory.Init();
		MyInfo.gItemInventory.Init();

		// On the first game only the first shop character is granted at level 1, and the flag is
		// cleared so later loads read saved levels.
		if( PlayerPrefs.GetInt("FirstGame",1) ==1 )
		{
			itemType = ShopInfo.shopCharList[0].mType;
			capacity = 1;
			MyInfo.gCharInventory.AddItem(itemType, capacity, 0, 0);
			PlayerPrefs.SetInt("PlayerLevel0",1);
			PlayerPrefs.SetInt("FirstGame",0);
		}
		else
		{
			
			// Characters are stored as PlayerLevel0..4 by shop index; a level of 0 means not
			// owned.
			for(int i=0 ; i<5 ; i++)
			{
				capacity = PlayerPrefs.GetInt("PlayerLevel"+i, 0);
				if( capacity != 0)
				{
					itemType = ShopInfo.shopCharList[i].mType;
					MyInfo.gCharInventory.AddItem(itemType, capacity, 0, 0);
				}
			}
		}
		
		// Pets use PetLevel0..11 with their ability type and value under the same index.
		for(int i=0 ; i<12 ; i++)
		{
			capacity = PlayerPrefs.GetInt("PetLevel"+i, 0);
			bonusAbilityType = (short)PlayerPrefs.GetInt("PetAbilityType"+i, 0);
			bonusAbilityValue = PlayerPrefs.GetInt("PetAbilityValue"+i, 0);
			if( capacity != 0)
			{
				itemType = ShopInfo.shopFriendList[i].mType;
				MyInfo.gFriendInventory.AddItem(itemType, capacity, bonusAbilityType, bonusAbilityValue);
			}
		}
		
		// Item counts are saved under shop indices 11 to 18, matching the save loop in
		// send_CS_R_END_GAME; both ranges must change together.
		for(int i=11 ; i<19 ; i++)
		{
			capacity = PlayerPrefs.GetInt("ItemCnt"+i, 0);
			itemType = ShopInfo.shopItemList[i].mType;
			MyInfo.gItemInventory.AddItem(itemType, capacity);
		}
		// Equipping runs after all inventories are filled so the saved types can be found.
		MyInfo.gCharInventory.EquipItem(localEquipedCharType);
		MyInfo.gFriendInventory.EquipItem(0, localEquipedFriendType01);
		MyInfo.gFriendInventory.EquipItem(1, localEquipedFriendType02);
		
		// 진행 단계 관리, 최초일때에는 HomeSceneMain 을 통하여 Next 한번 호출해줘야 한다.
		if (MyInfo.gbFirstLogin) HomeSceneMain.SetNextLoginState();
		else
		{
			// Only on a re-login are queued packets resent, after inventories are rebuilt.
			FlushPacketQueue();
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_Completed); // 모두 완료.
		}
	}
	/**
	 * CS_R_BUY_ITEM.<br>
	 * mItemType : (int) - 샵 열거형에 대응된다.(1=캐릭터, 2=아이템)<br>
	 * mCnt : (int)<br>
	 * mCashPrice : (int)<br>
	 * mMoneyPrice : (int)<br>
	 */
	public virtual bool send_CS_R_BUY_ITEM(int itemType, byte valueType, int cnt, int cashPrice, int moneyPrice, int realCashPrice, long purchaseCode)
	{
		bool bRet = true;
		// Only one purchase may be in flight; a second request shows the progress display and
		// returns false without sending.
		if (0 < requestPurchaseCnt)
		{
			UIControl.ProgressOn(2);
			bRet = false;
		}
		else
		{
			// Layout: item type 0, value type 4 (1 byte), count 5, cash 9, money 13, real cash 17,
			// purchase code 21 (8 bytes) = 29 bytes.
			int size = 29;
			byte[] packetData = new byte[size];
			Buffer.BlockCopy(BitConverter.GetBytes(itemType), 0, packetData, 0, 4);
			packetData[4] = valueType;
			Buffer.BlockCopy(BitConverter.GetBytes(cnt), 0, packetData, 5, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(cashPrice), 0, packetData, 9, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(moneyPrice), 0, packetData, 13, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(realCashPrice), 0, packetData, 17, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(purchaseCode), 0, packetData, 21, 8);
			if (SendPacket(4, packetData, size))
			{
				// Counted only after a successful send, so the reply's decrement matches.
				requestPurchaseCnt++;
				bRet = true;
			}
			else
			{
				bRet = false;
			}
		}
		return bRet;
	}
	/**
	 * SC_R_BUY_ITEM.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mType : (byte) - 구입타입<br>
	 * mUpdValue : (int) - 업데이트 값입니다.<br>
	 * mCash : (int) - 보유 캐쉬.<br>
	 * mMoney : (int) - 보유 머니.<br>
	 */
	public virtual void recv_CS_R_BUY_ITEM(byte[] data)
	{
		// Decremented before the result check so an error reply also releases the purchase lock.
		requestPurchaseCnt--;
		int nResult = BitConverter.ToInt32(data, 0);
		if (nResult == 0)
		{
			// 구입 품목 타입
			int nItemType = networkProxy.m_networkManager.reverseByte4ToInt(data, 4);
			byte type = data[8];
			int updValue = networkProxy.m_networkManager.reverseByte4ToInt(data, 9);
			if (type == 1 || type == 2)
			{
				UpdateItem(nItemType, updValue);
			}
			else if (type == 3) {
				MyInfo.gUserInfo.SetCash(updValue);
				SystemLog.AddLog("宝石购买完毕.");
			}
			else if (type == 4) {
				MyInfo.gUserInfo.SetMoney(updValue);
				SystemLog.AddLog("钱币购买完毕.");
			} else if (type == 5) {
				MyInfo.gUserInfo.SetCoin(updValue);
				SystemLog.AddLog("靴子购买完毕.");
			}
			// 보유 캐쉬
			MyInfo.gUserInfo.SetCash(networkProxy.m_networkManager.reverseByte4ToInt(data, 13));
			// 보유 머니
			MyInfo.gUserInfo.SetMoney(networkProxy.m_networkManager.reverseByte4ToInt(data, 17));
		}
		else
		{
			ErrorProcess.OnPacketError(4, nResult);
		}
	}
	/** 구입 품목 타입에 따라서 업데이트를 수행한다. */
	public virtual void UpdateItem(int itemType, int updValue)
	{
		// SetItem returns false when the item is not held, in which case it is added as new.
		if (ScriptInfo.IsCharacter(itemType) || ScriptInfo.IsWeapon(itemType))
		{
			if (MyInfo.gCharInventory.SetItem(itemType, updValue))
			{
				UIControl.OnPacketEvent("OnCharLevelUp");
			}
			else
			{
				MyInfo.gCharInventory.AddItem(itemType, updValue, 0, 0);
				UIControl.OnPacketEvent("OnAddChar", itemType);
			}
		}
		else if (ScriptInfo.IsFriend(itemType))
		{
			if (MyInfo.gFriendInventory.SetItem(itemType, updValue))
			{
				UIControl.OnPacketEvent("OnFriendLevelUp", itemType);
			}
			else
			{
				MyInfo.gFriendInventory.AddItem(itemType, updValue, 0, 0);
				UIControl.OnPacketEvent("OnAddFriend", itemType);
			}
		}
		else if (ScriptInfo.IsItem(itemType))
		{
			if (MyInfo.gItemInventory.SetItem(itemType, updValue))
			{
			}
			else
			{
				MyInfo.gItemInventory.AddItem(itemType, updValue);
			}
			UIControl.OnPacketEvent("OnAddItem");
		}
	}
	/**
	 * CS_R_EQUIP_ITEM.<br>
	 * mItemType : (int) - 장착할 아이템의 유니크 ID.<br>
	 * btSlotIndex : (int) - 아이템 인덱스.<br>
	 */
	public virtual bool send_CS_R_EQUIP_ITEM(int itemType, int slotIndex)
	{
		BonusManager.UpdateBonusInfo();
		int size = 8;
		byte[] packetData = new byte[size];
		Buffer.BlockCopy(BitConverter.GetBytes(itemType), 0, packetData, 0, 4);
		Buffer.BlockCopy(BitConverter.GetBytes(slotIndex), 0, packetData, 4, 4);
		return SendPacket(5, packetData, size);
	}
	/**
	 * SC_R_EQUIP_ITEM.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 */
	public virtual void recv_CS_R_EQUIP_ITEM(byte[] data)
	{
		int nResult = BitConverter.ToInt32(data, 0);
		if (nResult != 0)
		{
			ErrorProcess.OnPacketError(5, nResult);
		}

	}
	/**
	 * CS_R_START_GAME.<br>
	 * useCoin : (int) 사용한 코인수량<br>
	 */
	public virtual bool send_CS_R_START_GAME(int useCoin)
	{
		bool bRet = true;
		// Game start is refused while any request or purchase reply is pending.
		if (0 < GetRequestCnt())
		{
			bRet = false;
		}
		else
		{
			int size = 4;
			byte[] packetData = new byte[size];
			Buffer.BlockCopy(BitConverter.GetBytes(useCoin), 0, packetData, 0, 4);
			if (SendPacket(6, packetData, size))
			{
				IncreaseRequest();
				bRet = true;
			}
			else
			{
				bRet = false;
			}
		}
		return bRet;
	}
	/**
	 * SC_R_START_GAME.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mCoin : (int) - 업데이트된 코인 수량<br>
	 */
	public virtual void recv_CS_R_START_GAME(byte[] data)
	{
		// The reply releases the request taken in send_CS_R_START_GAME whatever its result.
		DecreaseRequest();
		int nResult = BitConverter.ToInt32(data, 0);
		if (nResult == 0)
		{
			int coin = BitConverter.ToInt32(data, 4);
			// A negative coin value leaves coins unchanged and raises no game-start event.
			if (0 <= coin) {
				MyInfo.gUserInfo.SetCoin(coin);
				UIControl.OnPacketEvent("OnGameStart");
			}
		}
		else
		{
			ErrorProcess.OnPacketError(6, nResult);
		}
	}
	/**
	 * 게임 종료 후 유저 정보와 아이템 보유 수량을 로컬에 저장한다.<br>
	 * 튜토리얼 모드에서는 저장하지 않는다.<br>
	 */
	public virtual bool send_CS_R_END_GAME()
	{
		if (eGameMode.eGM_Tutorial == MyInfo.gGameMode)
		{
		}
		else
		{
			// The score report further down reuses this lookup.
			GameObject aGameObj = GameObject.Find("KTControl");
			if(aGameObj != null)
				aGameObj.SendMessage("IsLogin", SendMessageOptions.DontRequireReceiver);
			
			PlayerPrefs.SetInt("mCharType", MyInfo.gUpdateGameResultInfo.mCharType);
			PlayerPrefs.SetInt("mCash", MyInfo.gUserInfo.GetCash());
			PlayerPrefs.SetInt("mMoney", MyInfo.gUserInfo.GetMoney());
			PlayerPrefs.SetInt("mTotalMoney", MyInfo.gUserInfo.mTotalMoney);
			PlayerPrefs.SetInt("mCoin", MyInfo.gUserInfo.GetCoin());
			PlayerPrefs.SetInt("mLevel", MyInfo.gUserInfo.GetLevel());
			PlayerPrefs.SetInt("mExp", MyInfo.gUserInfo.mExp);
			PlayerPrefs.SetInt("mTicket", MyInfo.gUserInfo.GetTicket());
			PlayerPrefs.SetInt("mTicketExp", MyInfo.gUserInfo.mTicketExp);
			PlayerPrefs.SetInt("mBestRecord", MyInfo.gUserInfo.GetBestRecord());
			PlayerPrefs.SetInt("mBestDistance", MyInfo.gUserInfo.GetBestDistance());
			PlayerPrefs.SetInt("mWeekBestRecord", MyInfo.gUserInfo.GetWeekBestRecord());
			PlayerPrefs.SetInt("mBeforeBestRecord", MyInfo.gUserInfo.GetBeforeBestRecord());
			PlayerPrefs.SetInt("mRecentRecord", MyInfo.gUserInfo.GetRecentRecord());
			PlayerPrefs.SetInt("mTotalPlayTime", MyInfo.gUserInfo.mTotalPlayTime);
			PlayerPrefs.SetInt("mTotalPlayCnt", MyInfo.gUserInfo.mTotalPlayCnt);
			PlayerPrefs.SetInt("mBestRecordCnt", MyInfo.gUserInfo.mBestRecordCnt);
			PlayerPrefs.SetInt("mFirstRecordCnt", MyInfo.gUserInfo.mFirstRecordCnt);
			PlayerPrefs.SetInt("mTotalDistance", MyInfo.gUserInfo.mTotalDistance);
			PlayerPrefs.SetInt("mTotalScore", MyInfo.gUserInfo.mTotalScore);
			PlayerPrefs.SetInt("mEnlistedCardKill", MyInfo.gUserInfo.mEnlistedCardKill);
			PlayerPrefs.SetInt("mDeathCardKill", MyInfo.gUserInfo.mDeathCardKill);
			PlayerPrefs.SetInt("mFrogKill", MyInfo.gUserInfo.mFrogKill);
			PlayerPrefs.SetInt("mDishKill", MyInfo.gUserInfo.mDishKill);
			PlayerPrefs.SetInt("mEggKill", MyInfo.gUserInfo.mEggKill);
			PlayerPrefs.SetInt("mJokerKill", MyInfo.gUserInfo.mJokerKill);
			PlayerPrefs.SetInt("mBossQueenSuccess", MyInfo.gUserInfo.mBossQueenSuccess);
			PlayerPrefs.SetInt("mBossQueenFailure", MyInfo.gUserInfo.mBossQueenFailure);
			PlayerPrefs.SetInt("mBossRabbitSuccess", MyInfo.gUserInfo.mBossRabbitSuccess);
			PlayerPrefs.SetInt("mBossRabbitFailure", MyInfo.gUserInfo.mBossRabbitFailure);
			PlayerPrefs.SetInt("mBossKingSuccess", MyInfo.gUserInfo.mBossKingSuccess);
			PlayerPrefs.SetInt("mBossKingFailure", MyInfo.gUserInfo.mBossKingFailure);
			PlayerPrefs.SetInt("mBossBugSuccess", MyInfo.gUserInfo.mBossBugSuccess);
			PlayerPrefs.SetInt("mBossBugFailure", MyInfo.gUserInfo.mBossBugFailure);
			PlayerPrefs.SetInt("mObstacleAttackCnt", MyInfo.gUserInfo.mObstacleAttackCnt);
			PlayerPrefs.SetInt("mObstacleKill", MyInfo.gUserInfo.mObstacleKill);
			PlayerPrefs.SetInt("mEventCoinSeekerCnt", MyInfo.gUserInfo.mEventCoinSeekerCnt);
			PlayerPrefs.SetInt("mEventBoxCnt", MyInfo.gUserInfo.mEventBoxCnt);
			PlayerPrefs.SetInt("mTotalCristal", MyInfo.gUserInfo.mTotalCristal);
            PlayerPrefs.SetInt("mVersusFriendCnt", MyInfo.gUserInfo.mVersusFriendCnt);
            PlayerPrefs.SetInt("mFriendWinCnt", MyInfo.gUserInfo.mFriendWinCnt);
            PlayerPrefs.SetInt("mInviteFriendCnt", MyInfo.gUserInfo.mInviteFriendCnt);
            PlayerPrefs.SetInt("mUseMoney", MyInfo.gUserInfo.mUseMoney);
			PlayerPrefs.SetInt("mUseCash", MyInfo.gUserInfo.mUseCash);
			int BSCount = MyInfo.gUpdateGameResultInfo.mBossQueenSuccess + MyInfo.gUpdateGameResultInfo.mBossRabbitSuccess
					+ MyInfo.gUpdateGameResultInfo.mBossKingSuccess + MyInfo.gUpdateGameResultInfo.mBossBugSuccess;
			// Boss successes and distance are added to running totals, not overwritten.
			PlayerPrefs.SetInt("mBossSuccessCount", BSCount + PlayerPrefs.GetInt("mBossSuccessCount") );
			PlayerPrefs.SetInt("mDistanceCount",    MyInfo.gUpdateGameResultInfo.mDistance    + PlayerPrefs.GetInt("mDistanceCount") );

			
			// 아이템 사용 갯수 업데이트.
			GameObject _MissionPanelObj = GameObject.Find("MissionDetailPanel");
			// Missions 10 to 22 are refreshed; the panel must exist and answer InitPopupPanel,
			// since the receiver is required.
			for(int i=10 ; i<23 ; i++)  _MissionPanelObj.SendMessage("InitPopupPanel", i, SendMessageOptions.RequireReceiver);

			for(int i=11 ; i<19 ; i++)
			{
				int capacity = MyInfo.gItemInventory.GetItemCnt(ShopInfo.shopItemList[i].mType);
				PlayerPrefs.SetInt("ItemCnt"+i, capacity);
			}
			if( PlayerPrefs.GetInt("FirstPresentShow",1) ==1 && PlayerPrefs.GetInt("ItemCnt18") >=1 && PlayerPrefs.GetInt("NeedTeach") == 3)
				ShowPresent();
			if(PlayerPrefs.GetInt ("IsLoginKT", 0) ==1 && aGameObj != null)
				aGameObj.SendMessage("ReportScore", MyInfo.gUserInfo.GetBestRecord(), SendMessageOptions.DontRequireReceiver);				
			// Online the run's gains go to the server too; its reply (recv_CS_R_END_GAME) sets the totals.
			if (!MyInfo.gUseNetwork) return true;	// offline: saved above, nothing to send
			PacketGenerator.Init();
			PacketGenerator.SetInt32(MyInfo.gUpdateGameResultInfo.mCash);
			PacketGenerator.SetInt32(MyInfo.gUpdateGameResultInfo.mMoney);
			PacketGenerator.SetInt32(MyInfo.gUpdateGameResultInfo.mCoin);
			PacketGenerator.SetInt16(MyInfo.gUpdateGameResultInfo.mLevel);
			PacketGenerator.SetInt32(MyInfo.gUpdateGameResultInfo.mExp);
			PacketGenerator.SetInt32(MyInfo.gUpdateGameResultInfo.mRecentRecord);
			PacketGenerator.SetInt32(MyInfo.gUpdateGameResultInfo.mDistance);
			return SendPacket(7, PacketGenerator.mData, PacketGenerator.GetSize());
		}
		// A tutorial run saves and sends nothing.
		return true;
	}
	public virtual void ShowPresent()
	{
		
		PlayerPrefs.SetInt("FirstPresentShow",0);
		UIControl.OpenPopupPanelPresent(EUIPanel.eUIP_AwardPanel);
		// Find misses the label while its panel is closed (the result screen opens before MyStatePanel).
		GameObject _labelObj = GameObject.Find("ItemBtn9/CountLbl");
		if(_labelObj != null)	 ((UILabel)_labelObj.GetComponent(typeof(UILabel))).color = new Color(1,0,0);
	}
	/**
	 * SC_R_END_GAME.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mType : (byte) 결과 보상 종류<br>
	 * mCash : (int) 보유 캐쉬<br>
	 * mMoney : (int) 보유 머니<br>
	 * mCoin : (int) 보유 코인<br>
	 * mLevel : (short) 플레이어 레벨<br>
	 * mExp : (int) 플레이어 경험치<br>
	 * mTicket : (int) 보유 티켓<br>
	 * mTicketExp : (int) 티켓 경험치<br>
	 */
	public virtual void recv_CS_R_END_GAME(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		if (nResult == 0)
		{
			int type = PacketDataParser.GetByte();
			// eGRR_UserInfo
			if ((int)EGameResultReward.eGRR_UserInfo == type)
			{
				MyInfo.gUserInfo.SetCash(PacketDataParser.GetInt32());
				MyInfo.gUserInfo.SetMoney(PacketDataParser.GetInt32());
				// The money from the reply is read so the following fields stay aligned, then
				// replaced by the locally saved value.
				MyInfo.gUserInfo.SetMoney(PlayerPrefs.GetInt ("mMoney"));
				MyInfo.gUserInfo.SetCoin(PacketDataParser.GetInt32());
				MyInfo.gUserInfo.SetLevel((int)PacketDataParser.GetInt16());
				MyInfo.gUserInfo.mExp = PacketDataParser.GetInt32();
                MyInfo.gUserInfo.SetTicket(PacketDataParser.GetInt32());
				MyInfo.gUserInfo.mTicketExp = PacketDataParser.GetInt32();
			}
			// eGRR_Ticket
			else if ((int)EGameResultReward.eGRR_Ticket == type)
			{
				MyInfo.gUserInfo.SetCash(PacketDataParser.GetInt32());
				MyInfo.gUserInfo.SetMoney(PacketDataParser.GetInt32());
				MyInfo.gUserInfo.SetCoin(PacketDataParser.GetInt32());
				MyInfo.gUserInfo.SetLevel((int)PacketDataParser.GetInt16());
				MyInfo.gUserInfo.mExp = PacketDataParser.GetInt32();
				MyInfo.gUserInfo.SetTicket(PacketDataParser.GetInt32());
				MyInfo.gUserInfo.mTicketExp = PacketDataParser.GetInt32();
			}
			// eGRR_Item
			else if ((int)EGameResultReward.eGRR_Item == type)
			{
			}
			// eGRR_Char
			else if ((int)EGameResultReward.eGRR_Char == type)
			{
			}
			// eGRR_Tutorial
			else if ((int)EGameResultReward.eGRR_Tutorial == type)
			{
				RewardInfo rewardInfo = new RewardInfo();
				rewardInfo.mType = PacketDataParser.GetInt32();
				rewardInfo.mParam01 = PacketDataParser.GetInt32();
				rewardInfo.mParam02 = PacketDataParser.GetInt32();
				rewardInfo.mMsg = "教程完毕.";
				RewardManager.mRewardList.Add(rewardInfo);
				MyInfo.gUserInfo.mTutorial = true;
			}
		}
		else
		{
			ErrorProcess.OnPacketError(7, nResult);
		}
	}
	/**
	 * CS_R_USE_ITEM.<br>
	 * itemType : (int) - 사용할 아이템의 유니크 ID.<br>
	 * useCnt : (byte) - 사용할 아이템 개수<br>
	 */
	public virtual bool send_CS_R_USE_ITEM(int itemType, int useCnt)
	{
		int size = 5;
		byte[] packetData = new byte[size];
		Buffer.BlockCopy(BitConverter.GetBytes(itemType), 0, packetData, 0, 4);
		// Only the low byte of useCnt is written on little-endian devices; counts above 255 wrap.
		Buffer.BlockCopy(BitConverter.GetBytes(useCnt), 0, packetData, 4, 1);
		return SendPacket(8, packetData, size);
	}
	/**
	 * SC_R_USE_ITEM.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mItemType : (int) 아이템 타입<br>
	 * mUseItemCnt : (byte) 아이템 개수<br>
	 */
	public virtual void recv_CS_R_USE_ITEM(byte[] data) 
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		if (nResult == 0)
		{
			MyInfo.gItemInventory.SetItem(PacketDataParser.GetInt32(), PacketDataParser.GetByte());
		}
		else
		{
			ErrorProcess.OnPacketError(8, nResult);
		}
	}
    /**
     * CS_R_GET_FRIENDSCORELIST.<br>
     * 친구들의 점수 정보 요청<br>
     * mIsEnd : (bool) 요청 목록이 제일 마지막 목록인지 여부<br>
     * mFriendCnt : (byte) 친구수<br>
     * 	mPlatformUserID : (long) x 10<br>
     */
    public virtual bool send_CS_R_GET_FRIENDSCORELIST(int friendCnt, long[] friendPlatformUserID, bool isEnd)
    {
		// Ten 8-byte user IDs after a 1-byte end flag and 1-byte count: 82 bytes; unused slots are
		// zero.
		int size = 10*8+2;
		byte[] packetData = new byte[size];
		long dummyUserID=0;
		Buffer.BlockCopy(BitConverter.GetBytes(isEnd), 0, packetData, 0, 1);
		Buffer.BlockCopy(BitConverter.GetBytes(friendCnt), 0, packetData, 1, 1);
		for(int i = 0; i < 10; i++)
		{
			if (i < friendCnt)
			{
				Buffer.BlockCopy(BitConverter.GetBytes(friendPlatformUserID[i]), 0, packetData, 2+(i*8), 8);
			}
			else
			{
				Buffer.BlockCopy(BitConverter.GetBytes(dummyUserID), 0, packetData, 2+(i*8), 8);
			}
		}
		if (SendPacket(14, packetData, size))
		{
			IncreaseRequest();
			return true;
		}
		else return false;
    }
    /**
     * SC_R_GET_FRIENDSCORELIST.<br>
     * 친구들의 점수 정보<br>
     * mResult : (int) - 에러 정의 해뒀습니다.<br>
     * mIsEnd : (bool) 응답받은 목록이 제일 마지막으로 조회된 목록인지 여부<br>
     * mFriendCnt : (byte) 친구수<br>
	 * 가변크기.<br>
     * 	mPlatformUserID : (long)<br>
	 * 	mUserID : (long)<br>
	 * 	mCharType : (int)<br>
	 * 	mLevel : (short)<br>
	 * 	mBestRecord : (int)<br>
	 * 	mMsgBlocked : (bool)<br>
     */
    public virtual void recv_CS_R_GET_FRIENDSCORELIST(byte[] data)
    {
		DecreaseRequest();
		int nResult = BitConverter.ToInt32(data, 0);
		byte isEnd = 0;
		if(nResult == 0)
		{
			isEnd = data[4];
			int friendCnt = data[5];
			RankInfo rInfo = new RankInfo();
			// Each entry is 27 bytes starting at offset 6: 8+8+4+2+4+1. Friends not already in the
			// rank list are ignored.
			for(int i = 0; i < friendCnt; i++)
			{
				rInfo.mPlatformUserID = BitConverter.ToInt64(data, 6+(i*27));
				rInfo.mUserID = BitConverter.ToInt64(data, 14+(i*27));
				rInfo.mCharType = BitConverter.ToInt32(data, 22+(i*27));
				rInfo.mLevel = BitConverter.ToInt16(data, 26+(i*27));
				rInfo.mBestRecord = BitConverter.ToInt32(data, 28+(i*27));
				rInfo.mMsgBlocked = BitConverter.ToBoolean(data, 32+(i*27));
				for(int j=0 ; j<MyInfo.gNetworkRankInfoList.Count ; j++)
				{
					if(MyInfo.gNetworkRankInfoList[j].mPlatformUserID == rInfo.mPlatformUserID)
					{
						MyInfo.gNetworkRankInfoList[j].mUserID = rInfo.mUserID;
						MyInfo.gNetworkRankInfoList[j].mCharType = rInfo.mCharType;
						MyInfo.gNetworkRankInfoList[j].mLevel = rInfo.mLevel;
						MyInfo.gNetworkRankInfoList[j].mBestRecord = rInfo.mBestRecord;
						MyInfo.gNetworkRankInfoList[j].mMsgBlocked = rInfo.mMsgBlocked;
						break;
					}
				}
			}
		} else
		{
			ErrorProcess.OnPacketError(14, nResult);
		}
		// isEnd stays 0 on error, so the rank list update fires only for the last successful page.
		if(isEnd != 0)
		{
			UIControl.OnPacketEvent("OnUpdateRankList");
		}
    }
	/**
	 * CS_R_CHARGE_COIN.<br>
	 * 코인충전 요청.<br>
	 */
	public virtual bool send_CS_R_CHARGE_COIN()
	{
		return SendPacket(13, null, 0);
	}
	/**
	 * SC_R_CHARGE_COIN.<br>
	 * 코인충전 응답.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mCoin : (int) 보유코인수<br>
	 * mChargeCoinDate : (int) 마지막 코인충전시간<br>
	 */
	public virtual void recv_CS_R_CHARGE_COIN(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		// 성공.
		if (ErrorDefine.IsSuccessed(nResult))
		{
			MyInfo.gbChargeCoin = false;
			MyInfo.gUserInfo.SetCoin(PacketDataParser.GetInt32());
			MyInfo.gUserInfo.mCoinLastRefreshTime = Define.UnixTimeStampToDateTime(PacketDataParser.GetInt32()).ToUniversalTime().ToLocalTime();
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(13, nResult);
		}		
	}
	/**
	 * CS_S_MAINTAIN_LIFE.<br>
	 * 접속 유지 패킷. 로그인이 완료된 후에만 보낸다.<br>
	 */
	public virtual bool send_CS_S_MAINTAIN_LIFE()
	{
		if( HomeSceneMain.IsLoginCompleted() == false )
			return false;
	
		return SendPacket(9, null, 0);
	}
	/**
	 * CS_R_GET_MESSAGELIST.<br>
	 * 메시지함에서 사용함.<br>
	 * userID - 조회할 쪽지의 주인 플레이어아이디 : (long)<br>
	 */
	public virtual bool send_CS_R_GET_MESSAGELIST(long userID)
	{
		int size = 8;
		byte[] packetData = new byte[size];
		Buffer.BlockCopy(BitConverter.GetBytes(userID), 0, packetData, 0, 8);
		return SendPacket(10, packetData, size);
	}
	/**
	 * SC_R_GET_MESSAGELIST.<br>
	 * 쪽지 리스트 응답.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mMsgCnt : (byte) 쪽지갯수
	 * 가변크기.<br>
	 * 	mID : (long) 쪽지아이디
	 * 	mSendUserID : (long) 보낸쪽 유저아이디
	 * 	mPlatformUserID : (long) 보낸쪽 플랫폼아이디
	 * 	mRegTime : (int) 보낸 날자. UnixTimeStamp
	 * 	mMsgType : (short) 쪽지내용. 각각의 요청이벤트에 따른 데이터셋 테이블 참조.
	 */
	public virtual void recv_CS_R_GET_MESSAGELIST(byte[] data)
	{
		int nResult = BitConverter.ToInt32(data, 0);
		if (ErrorDefine.IsSuccessed(nResult))
		{
			int msgCnt = data[4];
			MsgInfo msgInfo = null;
			for (int i=0 ; i<msgCnt ; i++)
			{
				msgInfo = new MsgInfo();
				// Each message is 30 bytes from offset 5: 8+8+8+4+2.
				msgInfo.mID = BitConverter.ToInt64(data, 5+(i*30));
				msgInfo.mSendUserID = BitConverter.ToInt64(data, 13+(i*30));
				msgInfo.mSendPlatformUserID = BitConverter.ToInt64(data, 21+(i*30));
				msgInfo.mRegTime = BitConverter.ToInt32(data, 29+(i*30));
				msgInfo.mMsgType = BitConverter.ToInt16(data, 33+(i*30));
				MyInfo.gNetworkMsgInfoList.Add(msgInfo);
			}
			UIControl.OnPacketEvent("OnUpdateMsgInfo");
		} 
		// 실패
		else
		{
			ErrorProcess.OnPacketError(10, nResult);
		}		
	}
	/**
	 * CS_R_SEND_MESSAGE.<br>
	 * 쪽지 보내기 요청.<br>
	 * userID - 수신자 플레이어 아이디 : (long)<br>
	 * sendMsgType - 쪽지 타입 : (byte)<br>
	 */
	public virtual bool send_CS_R_SEND_MESSAGE(long userID, byte sendMsgType)
	{
		bool bRet;
		if ( false == MyInfo.gUseNetwork)
			bRet = true;
		else
		{
			// CS_R_SEND_MESSAGE
			PacketGenerator.Init();
			PacketGenerator.SetInt64(userID);
			PacketGenerator.SetByte(sendMsgType);
			bRet = SendPacket(11, PacketGenerator.mData, PacketGenerator.GetSize());
		}
		return bRet;
	}
	/**
	 * SC_R_SEND_MESSAGE.<br>
	 * 쪽지 보내기 응답.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mType - 요청한 메시지 타입 : (byte)<br>
	 * mInviteFriendCnt - 갱신된 초대한 친구 수 : (int)<br>
	 */
	public virtual void recv_CS_R_SEND_MESSAGE(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		// 성공
		if (ErrorDefine.IsSuccessed(nResult))
		{
			int type = PacketDataParser.GetByte();
			// 초대받은 분들 갯수 업데이트.
			if ((int)eKakaoSendMessageType.eKSMT_Friend == type)
			{
				MyInfo.gUserInfo.mInviteFriendCnt = PacketDataParser.GetInt32();
				UIControl.OnPacketEvent("OnUpdateInviteFriendCnt");
			}
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(11, nResult);
		}		
	}
	/**
	 * CS_R_DEL_MESSAGE.<br>
	 * 쪽지 삭제 요청.<br>
	 * mID - 쪽지 고유 ID : (long)<br>
	 */
	public virtual bool send_CS_R_DEL_MESSAGE(long msgID)
	{
		bool bRet;
		if (false == MyInfo.gUseNetwork)
		{
			bRet = true;
		}
		else
		{
			int size = 8;
			byte[] packetData = new byte[size];
			Buffer.BlockCopy(BitConverter.GetBytes(msgID), 0, packetData, 0, 8);			
			bRet = SendPacket(12, packetData, size);
		}
		return bRet;
	}
	/**
	 * SC_R_DEL_MESSAGE.<br>
	 * 쪽지 삭제 응답.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mID : (long) 삭제된 쪽지 ID<br>
	 * mCoin : (int) 보유 코인<br>
	 */
	public virtual void recv_CS_R_DEL_MESSAGE(byte[] data)
	{
		int nResult = BitConverter.ToInt32(data, 0);
		if (ErrorDefine.IsSuccessed(nResult))
		{
			long msgID = BitConverter.ToInt64(data, 4);
			for (int i=0 ; i<MyInfo.gNetworkMsgInfoList.Count ; i++)
			{
				if (msgID == MyInfo.gNetworkMsgInfoList[i].mID)
				{
					MyInfo.gNetworkMsgInfoList.RemoveAt(i);
					break;
				}
			}
			MyInfo.gUserInfo.SetCoin(BitConverter.ToInt32(data, 12));
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(12, nResult);
			// On failure the message list is redrawn; on success only coins change.
			UIControl.OnPacketEvent("OnUpdateMsgInfo");
		}		
	}
    /**
     * CS_R_SET_INVITE_MESSAGE_BLOCK.<br>
     * 초대에 관하여 메시지 차단여부를 등록한다.<br>
     * 초대목록조회와 메시지 확인 확인화면에서 이 정보를 참조한다.<br>
     * mMsgBlocked - 메시지 차단여부 : (bool)<br>
     */
    public virtual bool send_CS_R_SET_INVITE_MESSAGE_BLOCK(bool msgBlocked)
    {
		if (false == MyInfo.gUseNetwork) return false;
		int size = 1;
		byte[] packetData = new byte[size];
		Buffer.BlockCopy(BitConverter.GetBytes(msgBlocked), 0, packetData, 0, 1);			
		return SendPacket(17, packetData, size);
    }
	/**
	 * SC_R_SET_INVITE_MESSAGE_BLOCK.<br>
	 * 초대하기 메시지 차단상태 요청 응답.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 */
	public virtual void recv_CS_R_SET_INVITE_MESSAGE_BLOCK(byte[] data)
	{
		int nResult = BitConverter.ToInt32(data, 0);
		if (nResult == 0)
		{
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(17, nResult);
		}		
	}
	/**
	 * CS_R_GET_INVITE_MESSAGE_LOG.<br>
	 * 자신이 초대한 유저들의 이력을 조회한다.<br>
	 * 파라메터가 없음.<br>
	 */
	public virtual bool send_CS_R_GET_INVITE_MESSAGE_LOG()
	{
		return SendPacket(18, null, 0);
	}
	/**
	 * SC_R_GET_INVITE_MESSAGE_LOG.<br>
	 * 자신이 초대한 유저들의 이력을 조회한다.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 * mInviteCnt : (short) 초대요청 횟수<br>
	 * 가변크기.<br>
	 * 	mRecvUserID : (long)<br>
	 * 	mRegTime : (int)<br>
	 */
	public virtual void recv_CS_R_GET_INVITE_MESSAGE_LOG(byte[] data)
	{
		int nResult = BitConverter.ToInt32(data, 0);
		if (nResult == 0)
		{
			// Each log entry is 12 bytes from offset 6: an 8-byte user ID and a 4-byte time.
			int inviteCnt = BitConverter.ToInt16(data, 4);
			MsgLogInfo mlInfo = null;
			MyInfo.gNetworkMsgLogList.Clear();
			for (int i=0 ; i<inviteCnt ; i++)
			{
				mlInfo = new MsgLogInfo();
				mlInfo.mRecvUserID = BitConverter.ToInt64(data, 6+(i*12));
				mlInfo.mRegTime = Define.UnixTimeStampToDateTime(BitConverter.ToInt32(data, 14+(i*12))).ToUniversalTime().ToLocalTime();
				MyInfo.gNetworkMsgLogList.Add(mlInfo);
			}
			
			HomeSceneMain.SetNextLoginState();
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(18, nResult);
		}		
	}
	/**
	 * CS_S_ENFORCE_LOGOUT.<br>
	 * 서버가 판단하여 강제 로그아웃.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 */
	public virtual void recv_CS_S_ENFORCE_LOGOUT(byte[] data)
	{
		int nResult = BitConverter.ToInt32(data, 0);
		ErrorProcess.OnPacketError(19, nResult);
	}
    /**
     * CS_S_GET_EVENTAWARDINFO.<br>
     * 마스터 서버로부터 이벤트 보상정보를 받아서 처리한다.<br>
     */
    public virtual bool send_CS_S_GET_EVENTAWARDINFO()
    {
		return SendPacket(20, null, 0);
    }
    /**
     * SC_S_GET_EVENTAWARDINFO.<br>
     * 마스터 서버로부터 이벤트 보상정보를 받아서 처리한다.<br>
     * mResult : (int) - 에러 정의 해뒀습니다.<br>
     * mTicket : (int) 현재 보유 티켓.<br>
     * mRate : (int) 이벤트 확률 (100000분의 5000)<br>
     * mType : (int) 보상종목(금액, 캐릭터, 팻, 아이템, 전용탈것)<br>
     * mParam01 : (int) 파라메터 1<br>
     * mParam02 : (int) 파라메터 2<br>
     */
    public virtual void recv_CS_S_GET_EVENTAWARDINFO(byte[] data)
    {
		int nResult = BitConverter.ToInt32(data, 0);
		if (nResult == 0)
		{
			MyInfo.gUserInfo.SetTicket(BitConverter.ToInt32(data, 4));
			MyInfo.gNetworkEventAwardInfo.mRate = BitConverter.ToInt32(data, 8);
			MyInfo.gNetworkEventAwardInfo.mType = BitConverter.ToInt32(data, 12);
			MyInfo.gNetworkEventAwardInfo.mParam01 = BitConverter.ToInt32(data, 16);
			MyInfo.gNetworkEventAwardInfo.mParam02 = BitConverter.ToInt32(data, 20);
			
			// 보상 적용.
			RewardManager.Apply(
				MyInfo.gNetworkEventAwardInfo.mType, 
				MyInfo.gNetworkEventAwardInfo.mParam01, 
				MyInfo.gNetworkEventAwardInfo.mParam02);
			
			UIControl.OnPacketEvent("OnGetEventAwardInfo");
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(20, nResult);
		}		
    }
    /**
     * CS_R_UPDATE_ROLLBOOK.<br>
     * 일일 출석부에 자정으로부터 24시간이 지났음으로 출석부 상황을 체크해서 보상해줌.<br>
     */
    public virtual bool send_CS_R_UPDATE_ROLLBOOK(byte attendanceCnt)
    {
		// The attendance count argument is not sent; the request has no body.
		return SendPacket(21, null, 0);
    }
    /**
     * SC_R_UPDATE_ROLLBOOK.<br>
     * 일일 출석부에 자정으로부터 24시간이 지났음으로 출석부 상황을 체크해서 보상해줌.<br>
     * mResult : (int) - 에러 정의 해뒀습니다.<br>
     * mRollBookTime : (int) - 업데이트된 일일출첵시간<br>
     * mAttendanceCnt : (byte) - 출석부에 출석한 횟수<br>
     */
    public virtual void recv_CS_R_UPDATE_ROLLBOOK(byte[] data)
    {
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		// 성공
		if (nResult == 0)
		{
			MyInfo.gUserInfo.mAttendanceDateTime = Define.UnixTimeStampToDateTime(PacketDataParser.GetInt32()).ToUniversalTime().ToLocalTime();
			MyInfo.gUserInfo.mAttendanceCnt = PacketDataParser.GetByte();
			UIControl.OnPacketEvent("OnAttendanceAwardInfo");
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(21, nResult);
		}		
    }
    /**
     * CS_R_GET_SCRIPTINFO.<br>
     * 스크립트 정보를 스크립트 타입별로 받는다.<br>
     * scriptType : (int) - 1 : 이벤트보상, 2 : 출석보상, 3 : 미션<br>
     */
    public virtual bool send_CS_R_GET_SCRIPTINFO(int scriptType)
    {
		PacketGenerator.Init();
		PacketGenerator.SetInt32(scriptType);
		return SendPacket(25, PacketGenerator.mData, PacketGenerator.GetSize());
    }
    /**
     * SC_R_GET_SCRIPTINFO.<br>
     * 스크립트 정보를 스크립트 타입별로 받는다.<br>
     * mResult : (int) - 에러 정의 해뒀습니다.<br>
     * scriptType : (int) - 1 : 이벤트보상, 2 : 출석보상, 3 : 미션<br>
     */
    public virtual void recv_CS_R_GET_SCRIPTINFO(byte[] data)
    {
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		if (nResult == 0)
		{
			int scriptType = PacketDataParser.GetInt32();
			// 이벤트 보상 정보
			int countInfo=0;
			if( (int)EScriptType.eET_EventAward == scriptType)
			{
				EventAwardInfo info = null;
				countInfo = PacketDataParser.GetInt16();
				ScriptInfo.gScriptEventAwardInfo.Clear();
				for (int i=0 ; i<countInfo ; i++)
				{
					info = new EventAwardInfo();
					info.mRate = PacketDataParser.GetInt32();
					info.mType = PacketDataParser.GetInt32();
					info.mParam01 = PacketDataParser.GetInt32();
					info.mParam02 = PacketDataParser.GetInt32();
					ScriptInfo.gScriptEventAwardInfo.Add(info);
				}
			}
			// 출석부 보상 정보
			else if ((int)EScriptType.eET_AttendanceAward == scriptType)
			{
				AttendanceAwardInfo info = null;
				ScriptInfo.gScriptAttendanceAwardInfo.Clear();
				countInfo = PacketDataParser.GetInt16();
				for (int i=0 ; i<countInfo ; i++)
				{
					info = new AttendanceAwardInfo();
					info.mSeq = PacketDataParser.GetByte();
					info.mCash = PacketDataParser.GetInt32();
					info.mMoney = PacketDataParser.GetInt32();
					info.mItemType = PacketDataParser.GetInt32();
					ScriptInfo.gScriptAttendanceAwardInfo.Add(info);
				}

				// Only the attendance script advances the login state.
				HomeSceneMain.SetNextLoginState();
			}
			// 미션 정보
			else if ((int)EScriptType.eET_Mission == scriptType)
			{
				MissionInfo missionInfo = null;
				countInfo = PacketDataParser.GetInt16();
				
				for (int i=0 ; i<countInfo ; i++)
				{
					missionInfo = new MissionInfo();
					missionInfo.mID = PacketDataParser.GetInt32();							// 미션 ID(클라이언트측 미션리스트와 매칭을 위해서)
					missionInfo.mType = PacketDataParser.GetByte();						// 미션 분류(데이터 테이블 참조. 1 : 1회, 2:일반, 3:Accumulation)
					// Strings are read with fixed byte widths, 102 and 202, so every field after
					// them depends on these sizes.
					missionInfo.mTitle = PacketDataParser.GetUnicodeString(102);		// 타이틀	100
					missionInfo.mDesc = PacketDataParser.GetUnicodeString(202);			// 내용 	200

					missionInfo.mDescUrl = PacketDataParser.GetUnicodeString(202);		// 내용 Url	200
					
					missionInfo.mCondition.mType = PacketDataParser.GetInt16();			// 미션 달성 조건(데이터 테이블 참조)
					missionInfo.mCondition.mValue = PacketDataParser.GetInt32();		// 미션의 달성에 필요한 값(수량)
					
					missionInfo.mAward[0].mType = PacketDataParser.GetInt16();			// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
					missionInfo.mAward[0].mValue = PacketDataParser.GetInt32();			// 보상 유닛 종류에 대한 보상값
					missionInfo.mAward[1].mType = PacketDataParser.GetInt16();			// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
					missionInfo.mAward[1].mValue = PacketDataParser.GetInt32();			// 보상 유닛 종류에 대한 보상값
					missionInfo.mAward[2].mType = PacketDataParser.GetInt16();			// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
					missionInfo.mAward[2].mValue = PacketDataParser.GetInt32();			// 보상 유닛 종류에 대한 보상값

					ScriptInfo.gMissionMgr.Add(missionInfo);
				}
			}
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(25, nResult);
		}		
    }
	/**
	 * CS_R_WITHDRAW_GAME.<br>
	 * 게임 회원 탈퇴 처리.<br>
	 */
	public virtual bool send_CS_R_WITHDRAW_GAME()
	{
		return SendPacket(22, null, 0);
	}
	/**
	 * SC_R_WITHDRAW_GAME.<br>
	 * 게임 회원 탈퇴 처리.<br>
	 * mResult : (int) - 에러 정의 해뒀습니다.<br>
	 */
	public virtual void recv_CS_R_WITHDRAW_GAME(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		// 성공
		if (nResult == 0)
		{
			// 회원탈퇴, 연결 종료
			MyInfo.gPlatformBridge.ReqUnregisterKakao();
			UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, "会员退出完毕。按确认键重新开始.", EPopupDlgBtnType.ePBT_YesNo, new CallableAction(OnOkRestartScene), new CallableAction(PopupDlg.OnDefaultOk));
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(22, nResult);
		}		
	}	
	/**
	 * CS_R_GET_MISSIONLIST.<br>
	 * 미션 목록 요청.<br>
	 */
	public virtual bool send_CS_R_GET_MISSIONLIST()
	{
		return SendPacket(23, null, 0);
	}
	public virtual void recv_CS_R_GET_MISSIONLIST(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		if (nResult == 0)
		{
			// 미션 진행 정보.
			int countInfo = PacketDataParser.GetInt16();
			
			ProgressMission progressMission = null;
			MissionInfo missionInfo = null;
			
			// Progress entries and mission definitions come as two blocks of the same count,
			// progress first.
			MyInfo.gProgressMission.Clear();
			ScriptInfo.gMissionMgr.Clear();
			
			for (int i=0 ; i<countInfo ; i++)
			{
				progressMission = new ProgressMission();
				progressMission.mMissionID = PacketDataParser.GetInt32();				// 진행미션 아이디
				progressMission.mValue = PacketDataParser.GetInt32();					// 누적 되거나 성공 횟수 등을 저장하는 값.
				progressMission.mState = (EMissionProgressState)PacketDataParser.GetByte();			// 미션 상황 : (1 : 미션달성 못함, 2 : 진행중, 3 : 미션 달성, 4 : 미션 보상지급) [EMissionProgressState]
				// The sync byte is read and discarded to keep the parser aligned.
				PacketDataParser.GetByte();												// 동기화 완료 즉시 0으로 갱신 미션진행 싱크여부 (0으로 고정)
				progressMission.mEndTime = Define.UnixTimeStampToDateTime(PacketDataParser.GetInt32()).ToUniversalTime().ToLocalTime(); // 미션 만기일시
				MyInfo.gProgressMission.Add(progressMission);
			}
			for (int i=0 ; i<countInfo ; i++)
			{
				missionInfo = new MissionInfo();
				missionInfo.mID = PacketDataParser.GetInt32();							// 미션 ID(클라이언트측 미션리스트와 매칭을 위해서)
				missionInfo.mType = PacketDataParser.GetByte();							// 미션 분류(데이터 테이블 참조. 1 : 1회, 2:일반, 3:Accumulation)
				missionInfo.mTitle = PacketDataParser.GetUnicodeString(102);			// 타이틀 	100
				missionInfo.mDesc = PacketDataParser.GetUnicodeString(202);				// 내용 	200

				missionInfo.mDescUrl = PacketDataParser.GetUnicodeString(202);			// 내용 Url	200
				
				missionInfo.mCondition.mType = PacketDataParser.GetInt16();				// 미션 달성 조건(데이터 테이블 참조)
				missionInfo.mCondition.mValue = PacketDataParser.GetInt32();			// 미션의 달성에 필요한 값(수량)
				
				missionInfo.mAward[0].mType = PacketDataParser.GetInt16();				// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
				missionInfo.mAward[0].mValue = PacketDataParser.GetInt32();				// 보상 유닛 종류에 대한 보상값
				missionInfo.mAward[1].mType = PacketDataParser.GetInt16();				// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
				missionInfo.mAward[1].mValue = PacketDataParser.GetInt32();				// 보상 유닛 종류에 대한 보상값
				missionInfo.mAward[2].mType = PacketDataParser.GetInt16();				// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
				missionInfo.mAward[2].mValue = PacketDataParser.GetInt32();				// 보상 유닛 종류에 대한 보상값 

				ScriptInfo.gMissionMgr.Add(missionInfo);
			}
			// Today's mission is requested next; its reply clears and replaces both mission lists.
			send_CS_R_GET_TODAYMISSION();
			HomeSceneMain.SetNextLoginState();
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(23, nResult);
		}		
	}
	/**
	 * CS_R_SYNC_PROGRESSMISSION.<br>
	 * 서버와 동기화 필요시 사용.<br>
	 */
	public virtual bool send_CS_R_SYNC_PROGRESSMISSION(ProgressMission progressInfo)
	{
		PacketGenerator.Init();
		PacketGenerator.SetInt32(progressInfo.mMissionID);
		PacketGenerator.SetInt32(progressInfo.mValue);
		PacketGenerator.SetByte((byte)progressInfo.mState);
		PacketGenerator.SetByte((byte)progressInfo.mSyncState);
		return SendPacket(24, PacketGenerator.mData, PacketGenerator.GetSize());
	}
	public virtual void recv_CS_R_SYNC_PROGRESSMISSION(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		// 성공
		if (nResult == 0)
		{
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(24, nResult);
		}		
	}
	
	/**
	 * CS_R_UPGRADE_BONUS_ABILITY.<br>
	 * 장비에 특수능력치를 재분배<br>
	 */
	public virtual bool send_CS_R_UPGRADE_BONUS_ABILITY(int itemType, int abilityType, int abilityValue, int priceCash, int priceMoney)
	{
		bool bRet = true;
		if (0 < requestPurchaseCnt)
		{
			UIControl.ProgressOn(2);
			bRet = false;
		}
		else
		{
			PacketGenerator.Init();
			PacketGenerator.SetInt32(itemType);
			PacketGenerator.SetInt16((short)abilityType);
			PacketGenerator.SetInt32(abilityValue);
			PacketGenerator.SetInt32(priceCash);
			PacketGenerator.SetInt32(priceMoney);
			if (SendPacket(26, PacketGenerator.mData, PacketGenerator.GetSize()))
			{
				requestPurchaseCnt++;
				bRet = true;
			}
			else
			{
				bRet = false;
			}
		}
		return bRet;
	}
	public virtual void recv_CS_R_UPGRADE_BONUS_ABILITY(byte[] data)
	{
		// Decremented first so a failed upgrade also releases the purchase lock.
		requestPurchaseCnt--;
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		
		// 능력치 강화요청에 성공했습니다.
		if (nResult == 0)
		{
			// 부수 정보. Param
			int itemType = PacketDataParser.GetInt32();
			int addedBonusAbilityType = PacketDataParser.GetInt16();
			int addedBonusAbilityValue = PacketDataParser.GetInt32();
			
			if (ScriptInfo.IsCharacter(itemType))
			{
			}
			else if (ScriptInfo.IsFriend(itemType))
			{
				InvenItemInfo info = new InvenItemInfo();
				// Cash and money are read only when the pet is held; otherwise they are left
				// unread.
				if (MyInfo.gFriendInventory.GetInfo(itemType, info))
				{
					MyInfo.gFriendInventory.UpdateBonusAbility(itemType, addedBonusAbilityType, addedBonusAbilityValue);
					MyInfo.gUserInfo.SetCash( PacketDataParser.GetInt32() );
					MyInfo.gUserInfo.SetMoney( PacketDataParser.GetInt32() );
					
					// 같은 능력일때와 그렇지 않을때 구분.
					if (info.mBonusAbilityType == addedBonusAbilityType)
					{
						UIControl.OnPacketEvent("OnUpdateBonusAbilityLevelUp");
					}
					else
					{
						UIControl.OnPacketEvent("OnUpdateBonusAbilityChanged");
					}
				}
			}
		}
		else
		{
			ErrorProcess.OnPacketError(26, nResult);
		}
	}	
	
	
	/**
	 * CS_S_UPDATE_GAMEINFO.<br>
	 * GameServer가 지정된 시간마다 DB상태를 갱신한다.<br>
	 */
	public virtual void recv_CS_S_UPDATE_GAMEINFO(byte[] data)
	{
		PacketDataParser.SetData(data);
		int infoType = PacketDataParser.GetByte();
		switch(infoType)
		{
		case 1: // Ticket 
			MyInfo.gUserInfo.SetTicket( PacketDataParser.GetInt32() );
			MyInfo.gUserInfo.mTicketExp = PacketDataParser.GetInt32();
			break;
		}
	}
	/**
	 * CS_R_GET_TODAYMISSION.<br>
	 * 기준이 되는 시간이 변경되었음으로 오늘의 게임정보를 받아온다.<br>
	 */
	public virtual bool send_CS_R_GET_TODAYMISSION()
	{
		return SendPacket(28, null, 0);
	}
	public virtual void recv_CS_R_GET_TODAYMISSION(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		if (nResult == 0)
		{
			// 미션 진행 정보.
			ProgressMission progressMission = null;
			MissionInfo missionInfo = null;
			
			MyInfo.gProgressMission.Clear();
			ScriptInfo.gMissionMgr.Clear();
			
			progressMission = new ProgressMission();
			progressMission.mMissionID = PacketDataParser.GetInt32();				// 진행미션 아이디
			progressMission.mValue = PacketDataParser.GetInt32();					// 누적 되거나 성공 횟수 등을 저장하는 값.
			progressMission.mState = (EMissionProgressState)PacketDataParser.GetByte();	// 미션 상황 : (1 : 미션달성 못함, 2 : 진행중, 3 : 미션 달성, 4 : 미션 보상지급) [EMissionProgressState]
			PacketDataParser.GetByte();												// 동기화 완료 즉시 0으로 갱신 미션진행 싱크여부 (0으로 고정)
			progressMission.mEndTime = Define.UnixTimeStampToDateTime(PacketDataParser.GetInt32()).ToUniversalTime().ToLocalTime(); // 미션 만기일시
			MyInfo.gProgressMission.Add(progressMission);
			
			missionInfo = new MissionInfo();
			missionInfo.mID = PacketDataParser.GetInt32();							// 미션 ID(클라이언트측 미션리스트와 매칭을 위해서)
			missionInfo.mType = PacketDataParser.GetByte();							// 미션 분류(데이터 테이블 참조. 1 : 1회, 2:일반, 3:Accumulation)
			missionInfo.mTitle = PacketDataParser.GetUnicodeString(102);			// 타이틀 	100
			missionInfo.mDesc = PacketDataParser.GetUnicodeString(202);				// 내용 	200

			missionInfo.mDescUrl = PacketDataParser.GetUnicodeString(202);			// 내용 Url	200
			
			missionInfo.mCondition.mType = PacketDataParser.GetInt16();				// 미션 달성 조건(데이터 테이블 참조)
			missionInfo.mCondition.mValue = PacketDataParser.GetInt32();			// 미션의 달성에 필요한 값(수량)
			
			missionInfo.mAward[0].mType = PacketDataParser.GetInt16();				// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
			missionInfo.mAward[0].mValue = PacketDataParser.GetInt32();				// 보상 유닛 종류에 대한 보상값
			missionInfo.mAward[1].mType = PacketDataParser.GetInt16();				// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
			missionInfo.mAward[1].mValue = PacketDataParser.GetInt32();				// 보상 유닛 종류에 대한 보상값
			missionInfo.mAward[2].mType = PacketDataParser.GetInt16();				// 보상 유닛 종류(간돈, 티켓, 보석, 캐릭터, 탈것, 장신구)
			missionInfo.mAward[2].mValue = PacketDataParser.GetInt32();				// 보상 유닛 종류에 대한 보상값 

			ScriptInfo.gMissionMgr.Add(missionInfo);
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(28, nResult);
		}		
	}
	
	/**
	 * CS_R_GET_REVIEW_REWARD.<br>
	 * 리뷰별 보상 아이템 요청.<br>
	 */
	public virtual bool send_CS_R_GET_REVIEW_REWARD()
	{
		// The popup lock is cleared only on a successful reply.
		MyInfo.gbPopupLock = true;
		return SendPacket(29, null, 0);
	}
	public virtual void recv_CS_R_GET_REVIEW_REWARD(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		// 성공
		if (nResult == 0)
		{
			RewardInfo rewardInfo = new RewardInfo();
			rewardInfo.mType = PacketDataParser.GetInt32();
			rewardInfo.mParam01 = PacketDataParser.GetInt32();
			rewardInfo.mParam02 = PacketDataParser.GetInt32();
			rewardInfo.mMsg = "感谢您的评论.";
			RewardManager.mRewardList.Add(rewardInfo);
			
			MyInfo.gUserInfo.mReview = true;
			MyInfo.gbPopupLock = false;
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(29, nResult);
		}		
	}	
	
	/**
	 * CS_R_GET_WEEKRECORD.<br>
	 * 주간랭킹 1위 유저의 보상 요청. 현재는 전송하지 않는다.<br>
	 */
	public virtual bool send_CS_R_GET_WEEKRECORD()
	{
		// Nothing is sent (so no reply would clear a popup lock), and false is returned.
		return false;
	}
	public virtual void recv_CS_R_GET_WEEKRECORD(byte[] data)
	{
		PacketDataParser.SetData(data);
		int nResult = PacketDataParser.GetInt32();
		// 성공
		if (nResult == 0)
		{
			MyInfo.gNetworkWeekRewardInfo.mType = PacketDataParser.GetInt32();
			MyInfo.gNetworkWeekRewardInfo.mParam01 = PacketDataParser.GetInt32();
			MyInfo.gNetworkWeekRewardInfo.mParam02 = PacketDataParser.GetInt32();
			MyInfo.gNetworkWeekRewardInfo.mMsg = "获得周排行奖励.";
			
			// This count is read to advance the parser and then not used.
			int count = PacketDataParser.GetInt16();
			
			MyInfo.gNetworkMyWeekRecordInfo.mRank = PacketDataParser.GetInt16();
			MyInfo.gNetworkMyWeekRecordInfo.mPlatformUserID = PacketDataParser.GetInt64();
			MyInfo.gNetworkMyWeekRecordInfo.mUserID = PacketDataParser.GetInt64();
			MyInfo.gNetworkMyWeekRecordInfo.mCharType = PacketDataParser.GetInt32();
			MyInfo.gNetworkMyWeekRecordInfo.mLevel = PacketDataParser.GetInt16();
			MyInfo.gNetworkMyWeekRecordInfo.mBestRecord = PacketDataParser.GetInt32();
			
			SWeekRecordInfo info = null;
			int starUserCount = PacketDataParser.GetInt16();
			for (int i = 0; i < starUserCount; i++)
			{
				info = new SWeekRecordInfo();
				
				info.mRank = PacketDataParser.GetInt16();
				info.mPlatformUserID = PacketDataParser.GetInt64();
				info.mUserID = PacketDataParser.GetInt64();
				info.mCharType = PacketDataParser.GetInt32();
				info.mLevel = PacketDataParser.GetInt16();
				info.mBestRecord = PacketDataParser.GetInt32();
				
				MyInfo.gNetworkWeekRecordInfo.Add(info);
			}
			
			UIControl.OpenPopupPanel(EUIPanel.eUIP_WeekResultPanel);
			
			MyInfo.gUserInfo.mWeekReward = true;
			MyInfo.gbPopupLock = false;
		}
		// 실패
		else
		{
			ErrorProcess.OnPacketError(30, nResult);
		}		
	}

	/** 메서드를 팝업 콜백용 호출 객체로 감싼다. */
	private class CallableAction : Boo.Lang.ICallable
	{
		private Action mAction;
		public CallableAction(Action action) { mAction = action; }
		public object Call(object[] args)
		{
			mAction();
			return null;
		}
	}
}

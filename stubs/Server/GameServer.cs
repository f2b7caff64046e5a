// A stand-in for the game's server, written for this project; it is not the real server. The players'
// state and one handler per packet: each reads the request as PacketProcess.send_* builds it, changes
// the player's state and writes the reply that the matching PacketProcess.recv_* reads (after the i32
// result). Script data that client and server must agree on (missions, event awards, attendance awards,
// the first character, coin refill) comes from the game's own tables and constants.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace GameServerStandIn
{
	public class Player
	{
		public long PlatformId, UserId;
		public int Cash, Money, Coin, Level = 1, Exp, Ticket, TicketExp;
		/// <summary>Unix time the coin refill counts from.</summary>
		public long CoinTime;
		/// <summary>Item type -> count (a character's or companion's count is its level) and bonus ability.</summary>
		public Dictionary<int, Item> Items = new Dictionary<int, Item>();
		/// <summary>By eEquipSlotIndex: 1 the character, 2 and 3 the companions.</summary>
		public int[] Equip = new int[4];
		public List<Progress> Missions = new List<Progress>();
		public List<Message> Messages = new List<Message>();
		/// <summary>Receiver user id -> unix time of the last boot sent to them (GET_INVITE_MESSAGE_LOG).</summary>
		public Dictionary<long, long> GiftLog = new Dictionary<long, long>();
		public int InviteCnt, BoastCnt, BestRecord, BestDistance, WeekBest, PlayCnt, AttendCnt;
		public long AttendTime;
		public bool MsgBlocked, Reviewed;
	}
	public class Item { public int Cnt; public int AbilityType, AbilityValue; }
	public class Progress { public int Id, Value; public byte State; public long End; }
	public class Message { public long Id, Sender, SenderPlatformId, Time; public short Type; }
	public class State { public long NextUserId = 1, NextMsgId = 1; public List<Player> Players = new List<Player>(); }

	public class GameServer
	{
		/// <summary>A new player's balances: what the client shows after its first login, where
		/// TitlePanelTitleImg.AddLoginMoneyLater gives 10 cash and 6000 money (the client does not tell the server).</summary>
		const int StartCash = 10, StartMoney = 6000;
		/// <summary>The review reward (the client has no table for it): 5 cash, once.</summary>
		const int ReviewAwardType = (int)EAwardType.eAT_Cash, ReviewAwardValue = 5;

		readonly object mGate = new object();
		readonly List<Session> mSessions = new List<Session>();
		readonly string mFile;
		readonly int mRefill;
		readonly System.Random mRandom = new System.Random();
		readonly List<MissionInfo> mMissions;
		readonly List<EventAwardInfo> mEvents;
		readonly List<AttendanceAwardInfo> mAttendance;
		readonly int mFirstChar;
		State mState = new State();
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		public GameServer(string file, int refillSeconds)
		{
			mFile = file;
			mRefill = refillSeconds;
			// The game's tables, loaded by its own code (in this process only).
			ScriptInfo.ReadScriptMissionInfo();
			ScriptInfo.ReadScriptEventAwardInfo();
			ScriptInfo.ReadScriptAttendanceAwardInfo();
			mMissions = ScriptInfo.gMissionMgr.mMissionList;
			mEvents = ScriptInfo.gScriptEventAwardInfo;
			mAttendance = ScriptInfo.gScriptAttendanceAwardInfo;
			new LoadScript().Awake();
			ShopInfo.InitShopInfo();
			mFirstChar = ShopInfo.shopCharList[0].mType;   // the character the client's first ITEMLIST grants
			foreach (string e in EngineHost.Errors) Console.Error.WriteLine(e);
			if (mFile != null && File.Exists(mFile))
				mState = JsonSerializer.Deserialize<State>(File.ReadAllText(mFile), Json);
		}

		static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		static DateTime LocalDay(long unix) { return DateTimeOffset.FromUnixTimeSeconds(unix).LocalDateTime.Date; }

		// ------------------------------------------------------------------ connections
		public void Receive(Session s, int id, byte[] body)
		{
			lock (mGate)
			{
				if (!mSessions.Contains(s)) mSessions.Add(s);
				PROTOCOL_ID pid = (PROTOCOL_ID)id;
				byte[] reply;
				try { reply = Handle(s, pid, new BinaryReader(new MemoryStream(body))); }
				catch (EndOfStreamException) { Console.WriteLine("packet " + pid + ": body too short (" + body.Length + " bytes), not answered"); return; }
				if (reply != null) s.Send(id, reply);
				if (pid == PROTOCOL_ID.CS_S_MAINTAIN_LIFE) return;
				Player p = s.Player;
				Console.WriteLine(pid + " -> " + (reply == null ? "no reply" : BitConverter.ToInt32(reply, 0).ToString())
					+ (p == null ? "" : " | player " + p.PlatformId + ": cash " + p.Cash + " money " + p.Money + " coin " + p.Coin
					+ " level " + p.Level + " exp " + p.Exp + " items " + string.Join(",", p.Items.Where(i => i.Value.Cnt != 0).Select(i => i.Key + "x" + i.Value.Cnt))));
				Save();
			}
		}

		public void Closed(Session s) { lock (mGate) mSessions.Remove(s); }

		void Save()
		{
			if (mFile == null) return;
			File.WriteAllText(mFile + ".tmp", JsonSerializer.Serialize(mState, Json));
			File.Move(mFile + ".tmp", mFile, true);
		}

		// ------------------------------------------------------------------ replies
		static BinaryWriter Ok() { BinaryWriter w = new BinaryWriter(new MemoryStream()); w.Write(0); return w; }
		static byte[] Done(BinaryWriter w) { return ((MemoryStream)w.BaseStream).ToArray(); }
		static byte[] Fail(EErrorCode code) { return BitConverter.GetBytes((int)code); }
		static byte[] Fail(ERROR_CODE code) { return BitConverter.GetBytes((int)code); }

		/// <summary>A string in a fixed width of bytes, UTF-16LE, cut to leave a NUL and padded with NULs.</summary>
		static void Str(BinaryWriter w, string s, int width)
		{
			byte[] b = Encoding.Unicode.GetBytes(s ?? "");
			byte[] field = new byte[width];
			Array.Copy(b, field, Math.Min(b.Length, width - 2));
			w.Write(field);
		}

		byte[] Handle(Session s, PROTOCOL_ID id, BinaryReader r)
		{
			if (id == PROTOCOL_ID.CS_S_MAINTAIN_LIFE) return null;
			if (id == PROTOCOL_ID.CS_R_LOGIN) return Login(s, r);
			Player p = s.Player;
			if (p == null) return Fail(EErrorCode.eEC_NOT_ALLOC_PLAYER);
			switch (id)
			{
			case PROTOCOL_ID.CS_R_USERINFO:
			case PROTOCOL_ID.CS_R_ITEMLIST: return Done(Ok());   // the client reads only the result (its profile and items are its own)
			case PROTOCOL_ID.CS_R_BUY_ITEM: return BuyItem(p, r);
			case PROTOCOL_ID.CS_R_EQUIP_ITEM: return EquipItem(p, r);
			case PROTOCOL_ID.CS_R_START_GAME: return StartGame(p, r);
			case PROTOCOL_ID.CS_R_END_GAME: return EndGame(p, r);
			case PROTOCOL_ID.CS_R_USE_ITEM: return UseItem(p, r);
			case PROTOCOL_ID.CS_R_GET_MESSAGELIST: return MessageList(p, r);
			case PROTOCOL_ID.CS_R_SEND_MESSAGE: return SendMessage(p, r);
			case PROTOCOL_ID.CS_R_DEL_MESSAGE: return DelMessage(p, r);
			case PROTOCOL_ID.CS_R_CHARGE_COIN: Refill(p); { BinaryWriter w = Ok(); w.Write(p.Coin); w.Write((int)p.CoinTime); return Done(w); }
			case PROTOCOL_ID.CS_R_GET_FRIENDSCORELIST: return FriendScores(r);
			case PROTOCOL_ID.CS_R_SET_INVITE_MESSAGE_BLOCK: p.MsgBlocked = r.ReadBoolean(); return Done(Ok());
			case PROTOCOL_ID.CS_R_GET_INVITE_MESSAGE_LOG:
				{
					BinaryWriter w = Ok();
					w.Write((short)p.GiftLog.Count);
					foreach (KeyValuePair<long, long> e in p.GiftLog) { w.Write(e.Key); w.Write((int)e.Value); }
					return Done(w);
				}
			case PROTOCOL_ID.CS_S_GET_EVENTAWARDINFO: return EventAward(p);
			case PROTOCOL_ID.CS_R_UPDATE_ROLLBOOK: return RollBook(p);
			case PROTOCOL_ID.CS_R_WITHDRAW_GAME: mState.Players.Remove(p); s.Player = null; return Done(Ok());
			case PROTOCOL_ID.CS_R_GET_MISSIONLIST: return MissionList(p);
			case PROTOCOL_ID.CS_R_SYNC_PROGRESSMISSION: return SyncMission(p, r);
			case PROTOCOL_ID.CS_R_GET_SCRIPTINFO: return ScriptInfoReply(r.ReadInt32());
			case PROTOCOL_ID.CS_R_UPGRADE_BONUS_ABILITY: return UpgradeBonus(p, r);
			case PROTOCOL_ID.CS_R_GET_TODAYMISSION:
				{
					Progress today = Today(p);
					BinaryWriter w = Ok();
					WriteProgress(w, today);
					WriteMission(w, Mission(today.Id));
					return Done(w);
				}
			case PROTOCOL_ID.CS_R_GET_REVIEW_REWARD:
				{
					if (p.Reviewed) return Fail(EErrorCode.eEC_DBTASK_ADD_CASH_ERROR);
					p.Reviewed = true;
					Award(p, ReviewAwardType, ReviewAwardValue, 0);
					BinaryWriter w = Ok();
					w.Write(ReviewAwardType); w.Write(ReviewAwardValue); w.Write(0);
					return Done(w);
				}
			case PROTOCOL_ID.CS_R_GET_WEEKRECORD: return WeekRecord(p);
			default:
				Console.WriteLine("packet id " + (int)id + " has no handler");
				return null;
			}
		}

		// ------------------------------------------------------------------ login
		/// <summary>58 bytes: i64 platform user id, i64 phone id, u8 length, the device id. A second login of
		/// a player pushes ENFORCE_LOGOUT (another login exists) to the first connection and closes it.</summary>
		byte[] Login(Session s, BinaryReader r)
		{
			long platformId = r.ReadInt64();
			r.ReadInt64();
			if (platformId < 0) return Fail(ERROR_CODE.LOGIN_REGISTER);   // the platform gave no user (-99999)
			Player p = mState.Players.Find(x => x.PlatformId == platformId);
			if (p == null)
			{
				p = new Player { PlatformId = platformId, UserId = mState.NextUserId++, Cash = StartCash, Money = StartMoney,
					Coin = Define.MAX_DEFAULT_COIN, CoinTime = Now() };
				p.Items[mFirstChar] = new Item { Cnt = 1 };
				p.Equip[(int)eEquipSlotIndex.eESI_Char] = mFirstChar;
				mState.Players.Add(p);
			}
			foreach (Session other in mSessions.ToArray())
				if (other != s && other.Player == p)
				{
					other.Send((int)PROTOCOL_ID.CS_S_ENFORCE_LOGOUT, Fail(ERROR_CODE.PLAYER_LOGIN_ANOTHER_USER_EXIST));
					other.Player = null;
					other.Client.Close();
				}
			s.Player = p;
			return Done(Ok());
		}

		// ------------------------------------------------------------------ shop
		Item ItemOf(Player p, int type)
		{
			Item it;
			if (!p.Items.TryGetValue(type, out it)) p.Items[type] = it = new Item();
			return it;
		}

		/// <summary>29 bytes: i32 item, u8 value type, i32 count, i32 cash price, i32 money price, i32 real
		/// (store) price, i64 purchase code. Reply: item, type, the new value, cash, money.</summary>
		byte[] BuyItem(Player p, BinaryReader r)
		{
			int item = r.ReadInt32();
			byte type = r.ReadByte();
			int cnt = r.ReadInt32(), cash = r.ReadInt32(), money = r.ReadInt32();
			if (cnt <= 0 || cash < 0 || money < 0) return Fail(EErrorCode.eEC_DBTASK_BUY_ITEM_ERROR);
			if (p.Cash < cash) return Fail(ERROR_CODE.PARAM_LACK_OF_CASH);
			if (p.Money < money) return Fail(ERROR_CODE.PARAM_LACK_OF_MONEY);
			if (type < (byte)EItemValueType.eIVT_Level || type > (byte)EItemValueType.eIVT_Coin) return Fail(EErrorCode.eEC_DBTASK_BUY_ITEM_ERROR);
			p.Cash -= cash;
			p.Money -= money;
			int value;
			switch ((EItemValueType)type)
			{
			case EItemValueType.eIVT_Cash: value = p.Cash += cnt; break;   // paid in the store (the real price), not here
			case EItemValueType.eIVT_Money: value = p.Money += cnt; break;
			case EItemValueType.eIVT_Coin: value = p.Coin += cnt; break;
			default: value = ItemOf(p, item).Cnt += cnt; break;           // a level or a count
			}
			BinaryWriter w = Ok();
			w.Write(item); w.Write(type); w.Write(value); w.Write(p.Cash); w.Write(p.Money);
			return Done(w);
		}

		/// <summary>i32 item (0 empties the slot), i32 slot; only an owned item is equipped.</summary>
		byte[] EquipItem(Player p, BinaryReader r)
		{
			int item = r.ReadInt32(), slot = r.ReadInt32();
			Item it;
			if (slot < 1 || slot >= p.Equip.Length || (item != 0 && !(p.Items.TryGetValue(item, out it) && it.Cnt > 0)))
				return Fail(EErrorCode.eEC_DBTASK_EQUIP_ITEM_ERROR);
			p.Equip[slot] = item;
			return Done(Ok());
		}

		/// <summary>i32 item, i16 ability type, i32 value, i32 cash price, i32 money price; the reply repeats
		/// the ability and gives the balances.</summary>
		byte[] UpgradeBonus(Player p, BinaryReader r)
		{
			int item = r.ReadInt32();
			short type = r.ReadInt16();
			int value = r.ReadInt32(), cash = r.ReadInt32(), money = r.ReadInt32();
			Item it;
			if (!p.Items.TryGetValue(item, out it) || it.Cnt <= 0 || cash < 0 || money < 0) return Fail(EErrorCode.eEC_DBTASK_UPGRADE_BONUSABILITY_ERROR);
			if (p.Cash < cash) return Fail(ERROR_CODE.PARAM_LACK_OF_CASH);
			if (p.Money < money) return Fail(ERROR_CODE.PARAM_LACK_OF_MONEY);
			p.Cash -= cash;
			p.Money -= money;
			it.AbilityType = type;
			it.AbilityValue = value;
			BinaryWriter w = Ok();
			w.Write(item); w.Write(type); w.Write(value); w.Write(p.Cash); w.Write(p.Money);
			return Done(w);
		}

		// ------------------------------------------------------------------ runs and coins
		/// <summary>One coin per refill period below the full count; a full purse keeps the clock at now.</summary>
		void Refill(Player p)
		{
			long now = Now();
			if (p.Coin >= Define.MAX_DEFAULT_COIN) { p.CoinTime = now; return; }
			long n = (now - p.CoinTime) / mRefill;
			if (n <= 0) return;
			p.Coin = (int)Math.Min(Define.MAX_DEFAULT_COIN, p.Coin + n);
			p.CoinTime = p.Coin >= Define.MAX_DEFAULT_COIN ? now : p.CoinTime + n * mRefill;
		}

		/// <summary>i32 coins to use; the reply gives the coins left.</summary>
		byte[] StartGame(Player p, BinaryReader r)
		{
			int use = r.ReadInt32();
			Refill(p);
			if (use < 0 || p.Coin < use) return Fail(ERROR_CODE.GAME_COIN_UNDER);
			p.Coin -= use;
			BinaryWriter w = Ok();
			w.Write(p.Coin);
			return Done(w);
		}

		/// <summary>What send_CS_R_END_GAME sends: the run's gains i32 cash, money, coin, then i16 the level
		/// reached (the client applies the level table), i32 exp gained, i32 record, i32 distance. The reply
		/// (eGRR_UserInfo) gives the totals.</summary>
		byte[] EndGame(Player p, BinaryReader r)
		{
			p.Cash += r.ReadInt32();
			p.Money += r.ReadInt32();
			p.Coin += r.ReadInt32();
			p.Level = Math.Max(p.Level, r.ReadInt16());
			p.Exp += r.ReadInt32();
			int record = r.ReadInt32(), distance = r.ReadInt32();
			p.BestRecord = Math.Max(p.BestRecord, record);
			p.WeekBest = Math.Max(p.WeekBest, record);
			p.BestDistance = Math.Max(p.BestDistance, distance);
			p.PlayCnt++;
			BinaryWriter w = Ok();
			w.Write((byte)EGameResultReward.eGRR_UserInfo);
			w.Write(p.Cash); w.Write(p.Money); w.Write(p.Coin); w.Write((short)p.Level); w.Write(p.Exp); w.Write(p.Ticket); w.Write(p.TicketExp);
			return Done(w);
		}

		/// <summary>i32 item, u8 count; the reply gives the item and the count left.</summary>
		byte[] UseItem(Player p, BinaryReader r)
		{
			int item = r.ReadInt32();
			byte cnt = r.ReadByte();
			Item it;
			if (!p.Items.TryGetValue(item, out it) || it.Cnt < cnt) return Fail(EErrorCode.eEC_DBTASK_USE_ITEM_ERROR);
			it.Cnt -= cnt;
			BinaryWriter w = Ok();
			w.Write(item); w.Write((byte)Math.Min(it.Cnt, 255));
			return Done(w);
		}

		/// <summary>An award as RewardManager.Apply gives it on the client: 1 money, 2 item or companion
		/// (count p2), 3 cash, 4 exp, 5 coin, 6 ticket exp (whole tickets per Define.MAX_TICKET_EXP).</summary>
		void Award(Player p, int type, int p1, int p2)
		{
			switch ((EAwardType)type)
			{
			case EAwardType.eAT_Money: p.Money += p1; break;
			case EAwardType.eAT_Item: ItemOf(p, p1).Cnt += p2; break;
			case EAwardType.eAT_Cash: p.Cash += p1; break;
			case EAwardType.eAT_Exp: p.Exp += p1; break;
			case EAwardType.eAT_Coin: p.Coin += p1; break;
			case EAwardType.eAT_Ticket:
				p.TicketExp += p1;
				p.Ticket += p.TicketExp / Define.MAX_TICKET_EXP;
				p.TicketExp %= Define.MAX_TICKET_EXP;
				break;
			}
		}

		/// <summary>A draw from the event award table (weighted by rate), given to the player. Reply: the
		/// tickets, then the award's rate, type and two parameters.</summary>
		byte[] EventAward(Player p)
		{
			int total = mEvents.Sum(e => e.mRate);
			if (total <= 0) return Fail(EErrorCode.eEC_CS_S_GET_EVENTAWARDINFO_HAVE_NO_EVENTAWARDINFO);
			int roll = mRandom.Next(total);
			EventAwardInfo a = mEvents.First(e => (roll -= e.mRate) < 0);
			Award(p, a.mType, a.mParam01, a.mParam02);
			BinaryWriter w = Ok();
			w.Write(p.Ticket); w.Write(a.mRate); w.Write(a.mType); w.Write(a.mParam01); w.Write(a.mParam02);
			return Done(w);
		}

		/// <summary>Once a (local) day: the next day of the streak (day 1 after a gap or past the last day)
		/// and its award from the attendance table. Reply: i32 time, u8 count.</summary>
		byte[] RollBook(Player p)
		{
			long now = Now();
			DateTime today = LocalDay(now);
			if (p.AttendCnt > 0 && LocalDay(p.AttendTime) == today) return Fail(EErrorCode.eEC_DBTASK_UPD_ROLLBOOK_ERROR);
			p.AttendCnt = p.AttendCnt > 0 && LocalDay(p.AttendTime) == today.AddDays(-1) && p.AttendCnt < Define.MAX_ATTENDANCE_CNT ? p.AttendCnt + 1 : 1;
			p.AttendTime = now;
			AttendanceAwardInfo a = mAttendance.Find(x => x.mSeq == p.AttendCnt);
			if (a != null)
			{
				p.Cash += a.mCash;
				p.Money += a.mMoney;
				if (a.mItemType != 0) ItemOf(p, a.mItemType).Cnt++;
			}
			BinaryWriter w = Ok();
			w.Write((int)p.AttendTime); w.Write((byte)p.AttendCnt);
			return Done(w);
		}

		// ------------------------------------------------------------------ messages and friends
		/// <summary>i64 owner's user id (0, as the client sends it, is the player). Reply: u8 n, n x 30 bytes.</summary>
		byte[] MessageList(Player p, BinaryReader r)
		{
			long uid = r.ReadInt64();
			Player owner = uid == 0 ? p : mState.Players.Find(x => x.UserId == uid);
			if (owner == null) return Fail(EErrorCode.eEC_DBTASK_GET_MESSAGELIST_ERROR);
			BinaryWriter w = Ok();
			List<Message> list = owner.Messages.Take(255).ToList();
			w.Write((byte)list.Count);
			foreach (Message m in list) { w.Write(m.Id); w.Write(m.Sender); w.Write(m.SenderPlatformId); w.Write((int)m.Time); w.Write(m.Type); }
			return Done(w);
		}

		/// <summary>i64 receiver's user id, u8 type (eKakaoSendMessageType): 1 an invitation (counted),
		/// 2 a boot for an app friend (a message in their box), 3 a boast. Reply: u8 type (+ i32 invitations for 1).</summary>
		byte[] SendMessage(Player p, BinaryReader r)
		{
			long target = r.ReadInt64();
			byte type = r.ReadByte();
			BinaryWriter w = Ok();
			switch ((eKakaoSendMessageType)type)
			{
			case eKakaoSendMessageType.eKSMT_Friend:
				p.InviteCnt++;
				w.Write(type); w.Write(p.InviteCnt);
				return Done(w);
			case eKakaoSendMessageType.eKSMT_AppFriend:
				Player to = mState.Players.Find(x => x.UserId == target);
				if (to == null) return Fail(EErrorCode.eEC_DBTASK_INS_MESSAGE_INVALID_RECV_PLATFORMUSERID);
				if (to.Messages.Count >= 255) return Fail(EErrorCode.eEC_DBTASK_INS_MESSAGE_RECV_USER_DEPOSITORY_IS_FULL);
				to.Messages.Add(new Message { Id = mState.NextMsgId++, Sender = p.UserId, SenderPlatformId = p.PlatformId, Time = Now(), Type = type });
				p.GiftLog[target] = Now();
				break;
			case eKakaoSendMessageType.eKSMT_Boast: p.BoastCnt++; break;
			default: return Fail(EErrorCode.eEC_DBTASK_INS_MESSAGE_ERROR);
			}
			w.Write(type);
			return Done(w);
		}

		/// <summary>i64 message id: the message is taken out of the box and its boot added. Reply: the id, the coins.</summary>
		byte[] DelMessage(Player p, BinaryReader r)
		{
			long id = r.ReadInt64();
			Message m = p.Messages.Find(x => x.Id == id);
			if (m == null) return Fail(EErrorCode.eEC_DBTASK_DEL_MESSAGE_ERROR);
			p.Messages.Remove(m);
			p.Coin++;
			BinaryWriter w = Ok();
			w.Write(id); w.Write(p.Coin);
			return Done(w);
		}

		/// <summary>u8 last page, u8 n, 10 x i64 platform user ids. Reply: u8 last page, u8 m, m x 27 bytes for
		/// the ids that are players here.</summary>
		byte[] FriendScores(BinaryReader r)
		{
			byte isEnd = r.ReadByte();
			int n = r.ReadByte();
			List<Player> found = new List<Player>();
			for (int i = 0; i < 10; i++)
			{
				long id = r.ReadInt64();
				Player f = i < n ? mState.Players.Find(x => x.PlatformId == id) : null;
				if (f != null) found.Add(f);
			}
			BinaryWriter w = Ok();
			w.Write(isEnd); w.Write((byte)found.Count);
			foreach (Player f in found)
			{
				w.Write(f.PlatformId); w.Write(f.UserId); w.Write(f.Equip[(int)eEquipSlotIndex.eESI_Char]);
				w.Write((short)f.Level); w.Write(f.BestRecord); w.Write(f.MsgBlocked);
			}
			return Done(w);
		}

		/// <summary>Rewards are not given here (reward type 0); the players ranked by their week's best.</summary>
		byte[] WeekRecord(Player p)
		{
			List<Player> ranked = mState.Players.OrderByDescending(x => x.WeekBest).ToList();
			BinaryWriter w = Ok();
			w.Write(0); w.Write(0); w.Write(0);
			w.Write((short)1);
			WriteRecord(w, ranked.IndexOf(p) + 1, p);
			List<Player> stars = ranked.Take(3).ToList();
			w.Write((short)stars.Count);
			for (int i = 0; i < stars.Count; i++) WriteRecord(w, i + 1, stars[i]);
			return Done(w);
		}

		static void WriteRecord(BinaryWriter w, int rank, Player p)
		{
			w.Write((short)rank); w.Write(p.PlatformId); w.Write(p.UserId); w.Write(p.Equip[(int)eEquipSlotIndex.eESI_Char]);
			w.Write((short)p.Level); w.Write(p.WeekBest);
		}

		// ------------------------------------------------------------------ scripts and missions
		/// <summary>i32 type (EScriptType). Reply: the type, i16 n, then the table: 1 event awards {rate, type,
		/// p1, p2}, 2 attendance awards {u8 day, cash, money, item}, 3 mission definitions.</summary>
		byte[] ScriptInfoReply(int type)
		{
			BinaryWriter w = Ok();
			w.Write(type);
			switch ((EScriptType)type)
			{
			case EScriptType.eET_EventAward:
				w.Write((short)mEvents.Count);
				foreach (EventAwardInfo e in mEvents) { w.Write(e.mRate); w.Write(e.mType); w.Write(e.mParam01); w.Write(e.mParam02); }
				break;
			case EScriptType.eET_AttendanceAward:
				w.Write((short)mAttendance.Count);
				foreach (AttendanceAwardInfo a in mAttendance) { w.Write(a.mSeq); w.Write(a.mCash); w.Write(a.mMoney); w.Write(a.mItemType); }
				break;
			case EScriptType.eET_Mission:
				w.Write((short)mMissions.Count);
				foreach (MissionInfo m in mMissions) WriteMission(w, m);
				break;
			default: return Fail(EErrorCode.eEC_SCRIPT_ERROR);
			}
			return Done(w);
		}

		MissionInfo Mission(int id) { return mMissions.Find(m => m.mID == id); }

		/// <summary>535 bytes: i32 id, u8 type, title 102, description 202, URL 202, i16 condition, i32 value,
		/// 3 x {i16 award type, i32 value}.</summary>
		static void WriteMission(BinaryWriter w, MissionInfo m)
		{
			w.Write(m.mID); w.Write(m.mType);
			Str(w, m.mTitle, 102); Str(w, m.mDesc, 202); Str(w, m.mDescUrl, 202);
			w.Write(m.mCondition.mType); w.Write(m.mCondition.mValue);
			for (int i = 0; i < 3; i++)
			{
				MissionAward a = i < m.mAward.Length ? m.mAward[i] : new MissionAward();
				w.Write(a.mType); w.Write(a.mValue);
			}
		}

		/// <summary>14 bytes: i32 id, i32 value, u8 state, u8 sync (always 0 from here), i32 end time.</summary>
		static void WriteProgress(BinaryWriter w, Progress g)
		{
			w.Write(g.Id); w.Write(g.Value); w.Write(g.State); w.Write((byte)0); w.Write((int)g.End);
		}

		/// <summary>Today's mission: one of the daily (eMT_Today) missions by the day's number, until local
		/// midnight; yesterday's is dropped.</summary>
		Progress Today(Player p)
		{
			long now = Now();
			List<MissionInfo> daily = mMissions.Where(m => m.mType == (byte)EMissionType.eMT_Today).ToList();
			DateTime day = LocalDay(now);
			int id = daily[(int)(day.Ticks / TimeSpan.TicksPerDay % daily.Count)].mID;
			p.Missions.RemoveAll(g => g.End != 0 && g.End <= now);
			Progress today = p.Missions.Find(g => g.Id == id);
			if (today == null)
			{
				today = new Progress { Id = id, State = (byte)EMissionProgressState.eMPS_Progressing,
					End = new DateTimeOffset(day.AddDays(1)).ToUnixTimeSeconds() };
				p.Missions.Add(today);
			}
			return today;
		}

		/// <summary>The player's missions (every mission that is not a daily one, and today's) as progress,
		/// then their definitions.</summary>
		byte[] MissionList(Player p)
		{
			foreach (MissionInfo m in mMissions)
				if (m.mType != (byte)EMissionType.eMT_Today && !p.Missions.Exists(g => g.Id == m.mID))
					p.Missions.Add(new Progress { Id = m.mID, State = (byte)EMissionProgressState.eMPS_Progressing });
			Today(p);
			List<Progress> list = p.Missions.Where(g => Mission(g.Id) != null).ToList();
			BinaryWriter w = Ok();
			w.Write((short)list.Count);
			foreach (Progress g in list) WriteProgress(w, g);
			foreach (Progress g in list) WriteMission(w, Mission(g.Id));
			return Done(w);
		}

		/// <summary>i32 id, i32 value, u8 state, u8 sync (EMissionSyncState: 1 add, 2 update, 3 delete). A mission
		/// reported completed for the first time gives its awards.</summary>
		byte[] SyncMission(Player p, BinaryReader r)
		{
			int id = r.ReadInt32(), value = r.ReadInt32();
			byte state = r.ReadByte(), sync = r.ReadByte();
			MissionInfo m = Mission(id);
			if (m == null) return Fail(EErrorCode.eEC_DBTASK_UPD_MISSIONINFO_ERROR);
			Progress g = p.Missions.Find(x => x.Id == id);
			if (sync == (byte)EMissionSyncState.eMSS_Delete)
			{
				if (g == null) return Fail(EErrorCode.eEC_DBTASK_DEL_MISSIONINFO_ERROR);
				p.Missions.Remove(g);
				return Done(Ok());
			}
			if (g == null) p.Missions.Add(g = new Progress { Id = id });
			bool completes = state == (byte)EMissionProgressState.eMPS_Completed && g.State != state;
			g.Value = value;
			g.State = state;
			if (completes)
				foreach (MissionAward a in m.mAward) Award(p, a.mType, a.mValue, 1);
			return Done(Ok());
		}
	}
}

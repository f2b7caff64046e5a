/*
 * Builds and maintains a scrolling rank list from the shared MyInfo.gNetworkRankInfoList. On the
 * first fade-in, InitRankInfo rebuilds that list. When networked it holds the player plus friends
 * with zero scores, and with gUseKakao it holds friend entries. Otherwise the list is kept as it
 * is. The panel then either asks the server for scores or calls OnUpdateRankList directly. Later
 * fade-ins re-request or simply redraw, depending on two timers. OnUpdateRankList destroys the old
 * rows, sorts and ranks the list, and instantiates one page of rows. A bottom-to-top drag appends
 * the next page, while Update hides off-screen rows and shows a countdown to
 * MyInfo.gRankResetTime.
 */
using UnityEngine;
using System.Collections.Generic;

using Boo.Lang.Runtime;

using System;

public class RankPanel : MonoBehaviour {
	public UIGrid uiGrid = null;

	public GameObject rankItemPfbObj = null;

	public UILabel    listMsgLbl = null;

	public GameObject rankListObj = null;

	public AudioClip effectSound = null;

	public AudioSource audioSource = null;

	[HideInInspector]
	public LocalTime localTime;

	[HideInInspector]
	public LocalTime localKakaoRefreshTime;

	[HideInInspector]
	public PacketProcess packetProcess;

	[HideInInspector]
	public List<GameObject> rankItemList = new List<GameObject>();

	[HideInInspector]
	public int lastDisplayIndex;

	public UILabel rankResetTimeLbl = null;

	[HideInInspector]
	public TimeSpan rankResetTimeSpan;

	void Awake()
	{
		packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));

		listMsgLbl.enabled = false;

		// Starts the timer that OnFadeIn tests against KAKAO_REFRESH_TIME_SECOND at panel
		// creation.
		localKakaoRefreshTime.value = Time.time;
	}

	/// <summary>
	/// Delegates the rank request to a KTControl object by message. If none exists, or it has no
	/// RequestRankList receiver, nothing happens and no error is raised.
	/// </summary>
	void RequestRank()
	{
		GameObject obj;

		obj = GameObject.Find("KTControl");
		if( obj != null )
		{
			obj.SendMessage("RequestRankList", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Reached by SendMessage from RankPanelInviteFriendBtn. Without a TweenPosition on this
	/// object, it returns before the UI state is switched.
	/// </summary>
	void OpenPanelParam(int index)
	{
		TweenPosition tweenPosition = null;

		tweenPosition = (TweenPosition)transform.GetComponent(typeof(TweenPosition));
		if( tweenPosition == null )
		{
			return;
		}

		tweenPosition.Play(true);

		UIControl.OpenUIScene( EUIState.eUIS_tranRankList );
	}

	void OnFadeIn()
	{
		if( localTime.value == 0 )
		{
			localTime.value = Time.time;

			InitRankInfo();
		}
		else
		{
			if( Define.IsUpdateTime( Define.KAKAO_REFRESH_TIME_SECOND, localKakaoRefreshTime ) )
			{
			}
			else if( Define.IsUpdateTime( Define.RANK_REFRESH_TIME_SECOND, localTime ) )
			{
				// Rank data older than RANK_REFRESH_TIME_SECOND is requested again through
				// KTControl rather than redrawn from the cache.
				RequestRank();
			}
			else
			{
				// With neither timer expired, the cached list is redrawn as is. The label shows
				// the empty-list message only when there are no entries.
				if( 0 == MyInfo.gNetworkRankInfoList.Count )
				{
					rankResetTimeLbl.text = "排行榜还没有数据，小伙伴们赶快来上传你的分数吧！";
				}
				else
				{
					rankResetTimeLbl.text = string.Empty;
					rankResetTimeLbl.enabled = true;
				}

				OnUpdateRankList();
			}
		}

		// A game result not yet saved is processed when the panel appears. Versus mode hands this
		// panel's sound to GameResultManager first. Tutorial results are processed only while
		// mTutorial is false.
		if (false == MyInfo.gbSaveGameResult)
		{
			if (eGameMode.eGM_Versus == MyInfo.gGameMode)
			{
				GameResultManager.effectSound = effectSound;
				GameResultManager.audioSource = audioSource;
				GameResultManager.ProcessGameResult();
			}
			else if (eGameMode.eGM_Tutorial == MyInfo.gGameMode)
			{
				if( false == MyInfo.gUserInfo.mTutorial )
				{
					GameResultManager.ProcessGameResultTutorial();
				}
			}
		}
	}

	void OnFadeOut()
	{
		RequestRank();
	}

	// Update is called once per frame
	void Update () 
	{
		if( false == HomeSceneMain.DoUpdate() )
		{
			return;
		}

		if( UIControl.DoSkip( 3 ) )
		{
			return;
		}

		// A row's screen height is the list's y plus the row's local y. Rows below -700 or above
		// 200 are hidden only once their image has loaded (isCompleted), so loading rows stay
		// active. Example: list y 300 and row y -1100 give -800, so a loaded row is deactivated.
		for( int i=0; i<rankItemList.Count; i++ )
		{
			if( ( rankListObj.transform.localPosition.y + rankItemList[i].transform.localPosition.y < -700 ) )
			{
				if( rankItemList[i].GetComponent<RankPanelRankBar>().isCompleted )
				{
					rankItemList[i].SetActive(false);
				}
			}
			else if( ( rankListObj.transform.localPosition.y + rankItemList[i].transform.localPosition.y > 200 ) )
			{
				if( rankItemList[i].GetComponent<RankPanelRankBar>().isCompleted )
				{
					rankItemList[i].SetActive(false);
				}
			}
			else
			{
				rankItemList[i].SetActive(true);
			}
		}


		// While local time is before gRankResetTime, the label shows the remaining days, hours and
		// minutes, each with its unit suffix. Example: 1 day 3 h 20 min prints 1, 3 and 20.
		// Afterwards the label is cleared.
		if( 0 > DateTime.UtcNow.ToLocalTime().CompareTo( MyInfo.gRankResetTime ) )
		{
			rankResetTimeSpan = MyInfo.gRankResetTime.Subtract( DateTime.UtcNow.ToLocalTime() );

			rankResetTimeLbl.text = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "排名初始化", rankResetTimeSpan.Days.ToString("#0日 ") ), rankResetTimeSpan.Hours.ToString("#0点 ") ), rankResetTimeSpan.Minutes.ToString("#0分") ), "后" );
		}
		else
		{
			rankResetTimeLbl.text = string.Empty;
		}

	}

	/// <summary>
	/// With the network on, the list is reset to the player plus friends with zero scores, and
	/// RequestRankInfo asks the server for their scores (its reply draws the list); it is drawn here
	/// only when there are no friends.
	/// </summary>
	public void InitRankInfo()
	{
		if( MyInfo.gUseNetwork )
		{
			RankInfo	tRankInfo;

			// Clearing drops stale scores. The player's entry carries the local best record, while
			// friends start at 0 until the server's reply fills them.
			MyInfo.gNetworkRankInfoList.Clear();
			AddMyRankInfo();

			for( int i=0; i<MyInfo.gKakaoAppFriendList.Count; i++ )
			{
				tRankInfo = new RankInfo();	// add end list
				tRankInfo.mUserID = 0;
				tRankInfo.mLevel = 0;
				tRankInfo.mBestRecord = 0;

				tRankInfo.mPlatformUserID			= MyInfo.gKakaoAppFriendList[i].user_id;
				tRankInfo.mNickname					= MyInfo.gKakaoAppFriendList[i].nickname;
				tRankInfo.mProfileImageUrl			= MyInfo.gKakaoAppFriendList[i].profile_image_url;
				tRankInfo.mFriendNickname			= MyInfo.gKakaoAppFriendList[i].friend_nickname;
				tRankInfo.mMsgBlocked				= MyInfo.gKakaoAppFriendList[i].message_blocked;
				MyInfo.gNetworkRankInfoList.Add(tRankInfo);
			}

			if( 0 == MyInfo.gKakaoAppFriendList.Count )
			{
				OnUpdateRankList();
			}
			else
			{
				RequestRankInfo();
			}
		}
		else if( MyInfo.gUseKakao )
		{
			RequestKakaoRankList();
		}
		else
		{
			// Otherwise the current list is not rebuilt, only redrawn.
			if( MyInfo.gNetworkRankInfoList.Count == 0 )
			{
				rankResetTimeLbl.text = "排行榜还没有数据，小伙伴们赶快来上传你的分数吧！";
			}
			else
			{
				rankResetTimeLbl.text = string.Empty;
				rankResetTimeLbl.enabled = true;
			}

			OnUpdateRankList();
		}
	}

	/// <summary>
	/// Asks the platform bridge for the friend list, passing this panel's GameObject. It does
	/// nothing unless gUseKakao is set.
	/// </summary>
	public void RequestKakaoInfo()
	{
		if( MyInfo.gUseKakao )
		{
			MyInfo.gPlatformBridge.ReqGetKakaoFriendList(gameObject);
		}
	}

	/// <summary>
	/// Sends score requests in batches of at most 10 platform user IDs, and bLastProc is true only
	/// for the batch holding the final entry. Example: 23 entries send batches of 10, 10 and 3,
	/// with the last flagged. With exactly 20 entries, the second batch goes out through the
	/// 10-count branch with bLastProc already true.
	/// </summary>
	public void RequestRankInfo()
	{
		if( MyInfo.gUseNetwork )
		{
			bool		bLastProc;

			long[] arTargetUserID = new long[10];
			int nUserCnt = 0;

			for( int i=0; i<MyInfo.gNetworkRankInfoList.Count; i++ )
			{
				arTargetUserID[nUserCnt] = MyInfo.gNetworkRankInfoList[i].mPlatformUserID;
				nUserCnt++;
				bLastProc = (MyInfo.gNetworkRankInfoList.Count <= (i + 1));

				if( 10 <= nUserCnt )
				{
					packetProcess.send_CS_R_GET_FRIENDSCORELIST( nUserCnt, arTargetUserID, bLastProc );
					nUserCnt = 0;
				}
				else if( bLastProc )
				{
					packetProcess.send_CS_R_GET_FRIENDSCORELIST( nUserCnt, arTargetUserID, bLastProc );
					nUserCnt = 0;
				}
			}
		}
		else
		{
			RankInfo tRankInfo;
			for( int i=0;i<10;i++ )
			{
				tRankInfo = new RankInfo();	// add end list
				tRankInfo.mUserID = i;
				tRankInfo.mLevel = i;
				tRankInfo.mBestRecord = 1000-i;

				tRankInfo.mPlatformUserID			= i;
				tRankInfo.mNickname					= RuntimeServices.op_Addition("nickname", i.ToString());
				tRankInfo.mProfileImageUrl			= "http://profiles.example/user1.png";
				tRankInfo.mFriendNickname			= RuntimeServices.op_Addition("nickname", i.ToString());
				tRankInfo.mMsgBlocked				= false;
				MyInfo.gNetworkRankInfoList.Add(tRankInfo);
			}

			OnUpdateRankList();
		}
	}

	/// <summary>
	/// Orders by mBestRecord descending. It returns 1 when A scores lower so A sorts after B, and 0
	/// on a tie. Example: A 500 and B 800 give 1.
	/// </summary>
	public int SortCompareFuncRankInfoOrderByDescend(RankInfo infoA, RankInfo infoB)
	{
		return (infoA.mBestRecord < infoB.mBestRecord ? 1 : (infoA.mBestRecord == infoB.mBestRecord ? 0 : -1));
	}

	/// <summary>
	/// The player's own entry has mMsgBlocked true and an empty mFriendNickname. AddRankInfo
	/// recognises it by matching mPlatformUserID.
	/// </summary>
	public void AddMyRankInfo()
	{
		RankInfo tRankInfo = new RankInfo();	// add end list

		tRankInfo.mUserID = MyInfo.gUserInfo.mUserID;
		tRankInfo.mLevel = MyInfo.gUserInfo.GetLevel();
		tRankInfo.mBestRecord = MyInfo.gUserInfo.GetBestRecord();

		tRankInfo.mPlatformUserID = MyInfo.gUserInfo.mPlatformUserID;
		tRankInfo.mNickname = MyInfo.gUserInfo.mPlatformNickname;
		tRankInfo.mProfileImageUrl = MyInfo.gUserInfo.mProfileImageUrl;
		tRankInfo.mFriendNickname = string.Empty;
		tRankInfo.mMsgBlocked = true;
		MyInfo.gNetworkRankInfoList.Add(tRankInfo);
	}

	/// <summary>
	/// After sorting, entries with a non-zero best record are numbered 1, 2, 3 in list order, and
	/// zero scores are left unnumbered. Ties still get distinct consecutive ranks. Example: scores
	/// 900, 900, 500, 0 get ranks 1, 2, 3 and the 0 is skipped.
	/// </summary>
	public void SortRankList()
	{
		MyInfo.gNetworkRankInfoList.Sort(SortCompareFuncRankInfoOrderByDescend);
		int nRank = 1;

		for( int i=0;i<MyInfo.gNetworkRankInfoList.Count; i++ )
		{
			if( 0 == MyInfo.gNetworkRankInfoList[i].mBestRecord )
			{
				continue;
			}
			else
			{
				if( 0 < i )
				{
					if( MyInfo.gNetworkRankInfoList[i].mBestRecord == MyInfo.gNetworkRankInfoList[(i-1)].mBestRecord )
					{
						MyInfo.gNetworkRankInfoList[i].mRank = nRank++;
					}
					else
					{
						MyInfo.gNetworkRankInfoList[i].mRank = nRank++;
					}
				}
				else
				{
					MyInfo.gNetworkRankInfoList[i].mRank = nRank++;
				}
			}
		}
	}

	/// <summary>
	/// Each row is detached before Destroy, which completes at frame end, so the Reposition call
	/// below no longer lays out the old rows.
	/// </summary>
	public void InitRankList()
	{
		for( int i=0; i<rankItemList.Count; i++ )
		{
			rankItemList[i].transform.parent = null;
			Destroy(rankItemList[i]);
		} 
		rankItemList.Clear();

		lastDisplayIndex = 0;
		uiGrid.Reposition();
	}

	/// <summary>
	/// Friends get their list index as mBestRecord, so later friends sort higher and the first
	/// friend's 0 stays unranked. The player is appended last, and the list is drawn immediately.
	/// </summary>
	public void RequestKakaoRankList()
	{
		RankInfo tRankInfo = null;
		MyInfo.gNetworkRankInfoList.Clear();

		for( int i=0; i<MyInfo.gKakaoAppFriendList.Count; i++ )
		{
			tRankInfo = new RankInfo();	// add end list
			tRankInfo.mRank = 0;
			tRankInfo.mUserID = 1;
			tRankInfo.mLevel = 25;
			tRankInfo.mBestRecord = i;

			tRankInfo.mPlatformUserID			= MyInfo.gKakaoAppFriendList[i].user_id;
			tRankInfo.mNickname					= MyInfo.gKakaoAppFriendList[i].nickname;
			tRankInfo.mProfileImageUrl			= MyInfo.gKakaoAppFriendList[i].profile_image_url;
			tRankInfo.mFriendNickname			= MyInfo.gKakaoAppFriendList[i].friend_nickname;
			tRankInfo.mMsgBlocked				= MyInfo.gKakaoAppFriendList[i].message_blocked;
			MyInfo.gNetworkRankInfoList.Add(tRankInfo);
		}

		AddMyRankInfo();
		OnUpdateRankList();
	}

	/// <summary>
	/// Rebuilds from scratch: old rows are removed, the shared list is sorted and ranked, the first
	/// page is drawn from index 0, and rankListObj is asked to ResetPosition its scroll.
	/// </summary>
	public void OnUpdateRankList()
	{
		InitRankList();

		if( MyInfo.gUseNetwork || MyInfo.gUseKakao )
		{
			SortRankList();

			AddRankInfo(0);

			rankListObj.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SortRankList();

			AddRankInfo(0);

			rankListObj.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Parents the row under the grid, then sets local position to zero and scale to one. It also
	/// sets rotation x, y and z to 0 while keeping w, which overwrites most of what LookAt set. The
	/// row is then recorded in rankItemList for Update and InitRankList.
	/// </summary>
	public void AddItem(GameObject itemObj)
	{
		itemObj.transform.parent = uiGrid.gameObject.transform;

		itemObj.transform.LookAt(uiGrid.gameObject.transform);

		int		zero1 = 0;
		Vector3	vPos1 = itemObj.transform.localPosition;
		vPos1.x = zero1;
		itemObj.transform.localPosition = vPos1;

		int		zero2 = 0;
		Vector3	vPos2 = itemObj.transform.localPosition;
		vPos2.y = zero2;
		itemObj.transform.localPosition = vPos2;

		int		zero3 = 0;
		Vector3	vPos3 = itemObj.transform.localPosition;
		vPos3.z = zero3;
		itemObj.transform.localPosition = vPos3;

		int		one1 = 1;
		Vector3	vScale1 = itemObj.transform.localScale;
		vScale1.x = one1;
		itemObj.transform.localScale = vScale1;

		int		one2 = 1;
		Vector3	vScale2 = itemObj.transform.localScale;
		vScale2.y = one2;
		itemObj.transform.localScale = vScale2;

		int		one3 = 1;
		Vector3	vScale3 = itemObj.transform.localScale;
		vScale3.z = one3;
		itemObj.transform.localScale = vScale3;

		int		z1 = 0;
		Quaternion q1 = itemObj.transform.localRotation;
		q1.x = z1;
		itemObj.transform.localRotation = q1;

		int		z2 = 0;
		Quaternion q2 = itemObj.transform.localRotation;
		q2.y = z2;
		itemObj.transform.localRotation = q2;

		int		z3 = 0;
		Quaternion q3 = itemObj.transform.localRotation;
		q3.z = z3;
		itemObj.transform.localRotation = q3;

		rankItemList.Add(itemObj);
	}

	/// <summary>
	/// Instantiates rows from startIndex until the list ends or Define.RANK_DISPLAY_CNT rows were
	/// made in this call. Example: if RANK_DISPLAY_CNT were 20 with 45 entries, successive calls
	/// draw 0–19, 20–39 and 40–44.
	/// </summary>
	public void AddRankInfo(int startIndex)
	{
		GameObject gobj = null;
		RankPanelRankBar r = null;

		int	lastIndex = 0;

		for( int i = startIndex; i<MyInfo.gNetworkRankInfoList.Count; i++ )
		{
			gobj = (GameObject)Instantiate(rankItemPfbObj);
			r = (RankPanelRankBar)gobj.GetComponent(typeof(RankPanelRankBar));
			// The isMyInfo argument is true when the entry's platform ID equals the player's,
			// which gives the player's row its own styling.
			r.SetInfo( i,
										MyInfo.gNetworkRankInfoList[i].mRank,
										MyInfo.gNetworkRankInfoList[i].mProfileImageUrl,
										MyInfo.gNetworkRankInfoList[i].mNickname,
										MyInfo.gNetworkRankInfoList[i].mLevel,
										MyInfo.gNetworkRankInfoList[i].mBestRecord,
										MyInfo.gNetworkRankInfoList[i].mMsgBlocked,
										MyInfo.gNetworkRankInfoList[i].mCharType,
										(MyInfo.gNetworkRankInfoList[i].mPlatformUserID == MyInfo.gUserInfo.mPlatformUserID),
										MyInfo.gNetworkRankInfoList[i].mPlatformUserID,
										MyInfo.gNetworkRankInfoList[i].mUserID );
			AddItem(gobj);

			lastIndex++;

			lastDisplayIndex = i;

			if( Define.RANK_DISPLAY_CNT <= lastIndex )
			{
				break;
			}
		}

		// All rows, including those Update hid, are reactivated before repositioning. When no row
		// was added, the grid is left untouched.
		if( 0 != lastIndex )
		{
			for( int i = 0; i<rankItemList.Count; i++ )
			{
				rankItemList[i].SetActive(true);
			}
			uiGrid.Reposition();
		}
	}

	/// <summary>
	/// Parents the message label under the last row at local offset (185, -50, 0) so it moves with
	/// the list end. With no rows the label is only shown.
	/// </summary>
	public void OnBottomToTopDrag()
	{
		if( 0 < rankItemList.Count )
		{
			listMsgLbl.transform.parent = rankItemList[(rankItemList.Count - 1)].transform;

			int		posX = 185;
			Vector3	vPos1 = listMsgLbl.transform.localPosition;
			vPos1.x = posX;
			listMsgLbl.transform.localPosition = vPos1;

			int		posY = -50;
			Vector3	vPos2 = listMsgLbl.transform.localPosition;
			vPos2.y = posY;
			listMsgLbl.transform.localPosition = vPos2;

			int		posZ = 0;
			Vector3	vPos3 = listMsgLbl.transform.localPosition;
			vPos3.z = posZ;
			listMsgLbl.transform.localPosition = vPos3;

			int		z1 = 0;
			Quaternion q1 = listMsgLbl.transform.localRotation;
			q1.x = z1;
			listMsgLbl.transform.localRotation = q1;

			int		z2 = 0;
			Quaternion q2 = listMsgLbl.transform.localRotation;
			q2.y = z2;
			listMsgLbl.transform.localRotation = q2;

			int		z3 = 0;
			Quaternion q3 = listMsgLbl.transform.localRotation;
			q3.z = z3;
			listMsgLbl.transform.localRotation = q3;
		}

		listMsgLbl.enabled = true;
		listMsgLbl.text = "然后就被更新列表.";
	}

	public void OnBottomToTopUpdateReady()
	{
		listMsgLbl.enabled = true;
		listMsgLbl.text = "目录更新.";
	}

	/// <summary>
	/// Unparenting keeps the label out of the rows that InitRankList destroys, since destroying a
	/// row destroys its children.
	/// </summary>
	public void OnBottomToTopDrop()
	{
		listMsgLbl.transform.parent = null;
		listMsgLbl.enabled = false;
	}

	public void OnBottomToTopUpdate()
	{
		listMsgLbl.transform.parent = null;
		listMsgLbl.enabled = false;

		// Once every entry is drawn, the start index reaches Count and no rows are added.
		AddRankInfo(lastDisplayIndex + 1);
	}

	void OnSendMessageForAppFriend(long platformUserID)
	{
	}
}

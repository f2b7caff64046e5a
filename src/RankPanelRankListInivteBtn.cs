/*
 * Acts as a rank row's invite button. On Start it swaps to msgTimeBtn if the log holds a send to
 * this user still within INVITE_MESSAGE_DELAY_TIME_SECOND. A click opens a yes/no popup. OnYes
 * sends the message packet, asks the platform bridge to message the friend, stamps the user's log
 * entry with now, and swaps to msgTimeBtn.
 */
using UnityEngine;
using Boo.Lang.Runtime;

using System;

public class RankPanelRankListInivteBtn : MonoBehaviour {

	public RankPanelRankBar rankPanelRankBar;

	public RankPanelMsgTimeBtn msgTimeBtn;

	void Start()
	{
		// Only the first log entry for the user is checked, and the loop stops there whether or
		// not the delay has passed.
		for( int i=0; i<MyInfo.gNetworkMsgLogList.Count; i++ )
		{
			if( rankPanelRankBar.localUserID == MyInfo.gNetworkMsgLogList[i].mRecvUserID )
			{
				DateTime compareTime = MyInfo.gNetworkMsgLogList[i].mRegTime.AddSeconds(Define.INVITE_MESSAGE_DELAY_TIME_SECOND);
				if( 0 > System.DateTime.Compare(DateTime.UtcNow.ToLocalTime(), compareTime.ToUniversalTime().ToLocalTime()) )
				{
					gameObject.SetActive(false);
					msgTimeBtn.gameObject.SetActive(true);
				}
				break;
			}
		}
	}

	void OnClick()
	{
		UIControl.OpenPopupPanel( EUIPanel.eUIP_InforMsg, RuntimeServices.op_Addition( RuntimeServices.op_Addition("[",rankPanelRankBar.nameLbl.text), "]要通过Kakao Talk给送靴子吗?"), EPopupDlgBtnType.ePBT_YesNo, OnYes, PopupDlg.OnDefaultOk );
	}

	public void OnYes()
	{
		// When send_CS_R_SEND_MESSAGE returns false, nothing changes locally.
		if( MyInfo.gPacketProcess.send_CS_R_SEND_MESSAGE(rankPanelRankBar.localUserID, 2) )
		{
			MyInfo.gPlatformBridge.ReqKakaoSendMessageForAppFriend(rankPanelRankBar.localPlatformUserID);

			MsgLogInfo tMsgLogInfo = new MsgLogInfo();
			tMsgLogInfo.mRecvUserID = rankPanelRankBar.localUserID;
			tMsgLogInfo.mRegTime = DateTime.UtcNow.ToLocalTime();
			// Removing the earlier entry keeps one log entry per user, so lookups that stop at the
			// first match read the newest time.
			for( int i=0; i<MyInfo.gNetworkMsgLogList.Count; i++ )
			{
				if( tMsgLogInfo.mRecvUserID == MyInfo.gNetworkMsgLogList[i].mRecvUserID )
				{
					MyInfo.gNetworkMsgLogList.RemoveAt(i);
					break;
				}
			}
			MyInfo.gNetworkMsgLogList.Add(tMsgLogInfo);

			gameObject.SetActive(false);
			msgTimeBtn.gameObject.SetActive(true);
		}		
	}
}

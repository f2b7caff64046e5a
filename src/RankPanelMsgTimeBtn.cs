/*
 * Replaces a rank row's invite button during the invite delay. A click looks up the message log
 * entry for the row's user and counts down to its mRegTime plus INVITE_MESSAGE_DELAY_TIME_SECOND.
 * The readout hides after 10 seconds, and once the time is reached this button deactivates and the
 * invite button returns.
 */
using UnityEngine;
using Boo.Lang.Runtime;

using System;

public class RankPanelMsgTimeBtn : MonoBehaviour {
	public RankPanelRankBar rankPanelRankBar;

	public RankPanelRankListInivteBtn inviteBtn;

	public GameObject timeLblObj;

	public float displayStartTime;

	public DateTime nextTime;

	public TimeSpan timeSpan;

	void Update()
	{
		if( timeLblObj.activeSelf )
		{
			timeSpan = nextTime.Subtract( DateTime.UtcNow.ToLocalTime() );
			// Prints minutes and seconds only, so 4 min 7 s left shows 04:07.
			timeLblObj.GetComponent<UILabel>().text = RuntimeServices.op_Addition( timeSpan.Minutes.ToString("#00:"), timeSpan.Seconds.ToString("#00") );
			if( 10 <= ( Time.time - displayStartTime ) )
			{
				timeLblObj.SetActive(false);
			}
		}

		// displayStartTime is non-zero only after a click, so swapping back to the invite button
		// waits for one.
		if( 0 != displayStartTime )
		{
			if( 0 <= System.DateTime.Compare(DateTime.UtcNow.ToLocalTime(), nextTime.ToUniversalTime().ToLocalTime()) )
			{
				displayStartTime = 0;
				gameObject.SetActive(false);
				inviteBtn.gameObject.SetActive(true);
			}
		}
	}

	void OnClick()
	{
		for( int i=0; i<MyInfo.gNetworkMsgLogList.Count; i++ )
		{
			if( rankPanelRankBar.localUserID == MyInfo.gNetworkMsgLogList[i].mRecvUserID )
			{
				nextTime = MyInfo.gNetworkMsgLogList[i].mRegTime.AddSeconds(Define.INVITE_MESSAGE_DELAY_TIME_SECOND);
				timeLblObj.SetActive(true);
				displayStartTime = Time.time;
				break;
			}
		}
	}
}

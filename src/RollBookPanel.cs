/*
 * Drives the daily attendance panel. OnFadeIn uses the stored last attendance date to work out the
 * streak count today's check-in will have, ticks the days already attended and fills each day slot
 * from the award script. OnAnimationEnd sends that count to the server only while
 * MyInfo.gbCheckRollBook is false. OnAttendanceAwardInfo grants the award for the stored count and
 * describes it in the label.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RollBookPanel : MonoBehaviour
{
	public RollBookPanelDay[] dayObj = null;
	public UILabel descLbl = null;
	public int nextAttendanceCnt = 0;
	
	public void OnFadeIn()
	{
		bool isDecided = false;
		DateTime preDate = MyInfo.gUserInfo.mAttendanceDateTime;
		// A nonzero count on the same calendar day means today is already recorded: the count is
		// kept, the flag is set so no update is sent, and the reward text is hidden.
		if(0 != MyInfo.gUserInfo.mAttendanceCnt)
		if(preDate.Year == System.DateTime.UtcNow.ToLocalTime().Year)
		if(preDate.Month == System.DateTime.UtcNow.ToLocalTime().Month)
		if(preDate.Day == System.DateTime.UtcNow.ToLocalTime().Day)
		{
			MyInfo.gbCheckRollBook = true;
			nextAttendanceCnt = MyInfo.gUserInfo.mAttendanceCnt;
			descLbl.gameObject.SetActive(false);
			isDecided = true;
		}
		
		if(false == isDecided)
		{
			// Attendance yesterday continues the streak; past Define.MAX_ATTENDANCE_CNT it wraps
			// to 1, so with a maximum of 7 a count of 7 becomes 1 rather than 8.
			preDate = MyInfo.gUserInfo.mAttendanceDateTime.AddDays(1);
			if(preDate.Year == System.DateTime.UtcNow.ToLocalTime().Year)
			if(preDate.Month == System.DateTime.UtcNow.ToLocalTime().Month)
			if(preDate.Day == System.DateTime.UtcNow.ToLocalTime().Day)
			{
				nextAttendanceCnt = MyInfo.gUserInfo.mAttendanceCnt+1;
				if(Define.MAX_ATTENDANCE_CNT < nextAttendanceCnt)
					nextAttendanceCnt = 1;
				isDecided = true;
			}
		}
		
		// Neither today nor yesterday matched, so the streak restarts at 1.
		if(false == isDecided)
			nextAttendanceCnt = 1;
		
		for(int i = 0; i < dayObj.Length; ++i)
		{
			// Ticks slots up to the stored count, not nextAttendanceCnt; today's slot is ticked
			// later by OnAttendanceAwardInfo.
			if(i < MyInfo.gUserInfo.mAttendanceCnt)
				dayObj[i].Check(true);
			else
				dayObj[i].Check(false);
		}
		
		int seq = 0;
		for(int i = 0; i < ScriptInfo.gScriptAttendanceAwardInfo.Count; ++i)
		{
			// mSeq is 1-based and indexes dayObj directly, so each award entry's sequence must lie
			// between 1 and dayObj.Length.
			seq = ScriptInfo.gScriptAttendanceAwardInfo[i].mSeq;
			dayObj[seq-1].SetInfo(ScriptInfo.gScriptAttendanceAwardInfo[i]);
		}
	}
	
	public void OnAnimationEnd()
	{
		// The flag allows at most one update; OnFadeIn already sets it when today was recorded.
		if(MyInfo.gbCheckRollBook) return;
		MyInfo.gbCheckRollBook = true;
		MyInfo.gPacketProcess.send_CS_R_UPDATE_ROLLBOOK((byte)nextAttendanceCnt);
	}
	
	public void OnAttendanceAwardInfo()
	{
		AttendanceAwardInfo attendanceAwardInfo = new AttendanceAwardInfo();
		// Looks up the award for the stored count; with no matching entry nothing is granted or
		// shown.
		if(false == ScriptInfo.GetScriptAttendanceAwardInfo(MyInfo.gUserInfo.mAttendanceCnt, attendanceAwardInfo)) return;
		
		if(0 < attendanceAwardInfo.mCash) MyInfo.gUserInfo.AddCash(attendanceAwardInfo.mCash);
		if(0 < attendanceAwardInfo.mMoney) MyInfo.gUserInfo.AddMoney(attendanceAwardInfo.mMoney);
		if(ScriptInfo.IsItem(attendanceAwardInfo.mItemType)) MyInfo.gItemInventory.AddItem(attendanceAwardInfo.mItemType, 1);
		
		descLbl.gameObject.SetActive(true);
		descLbl.text = MyInfo.gUserInfo.mAttendanceCnt.ToString("#0")+"日连续登陆! "+"奖励( ";
		
		// The text names only one currency, with cash taking precedence over money, although both
		// were added above.
		if(0 < attendanceAwardInfo.mCash)
			descLbl.text += "宝石 "+attendanceAwardInfo.mCash.ToString("#0")+"个";
		else if(0 < attendanceAwardInfo.mMoney)
			descLbl.text += "金币 "+attendanceAwardInfo.mMoney.ToString("#0")+"个";
		
		ScriptItemInfo scriptItemInfo = new ScriptItemInfo();
		if(ShopInfo.GetScriptItemInfo(attendanceAwardInfo.mItemType, scriptItemInfo))
		{
			// The comma is added only when a currency amount precedes the item name.
			if(attendanceAwardInfo.mCash != 0 || attendanceAwardInfo.mMoney != 0)
				descLbl.text += ", ";
			
			descLbl.text += scriptItemInfo.mName;
		}
		
		descLbl.text +=" )收到.";
		// Needs mAttendanceCnt of at least 1, since the slot index is the count minus one.
		dayObj[MyInfo.gUserInfo.mAttendanceCnt-1].Check(true);
	}
}

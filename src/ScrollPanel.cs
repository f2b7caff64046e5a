/*
 * Builds a scrolling list of 21 statistic rows and fills them from MyInfo.gUserInfo. Start creates
 * the list, instantiates the rows under uiGrid and lays them out; OnFadeIn refreshes every row
 * through RecordPanelRecord.SetInfo, so the rows must exist before the first fade-in.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollPanel : MonoBehaviour {
	public UIGrid	uiGrid;
	public GameObject itemPfbObj;
	
	/// <summary>
	/// Rows in creation order; UpdateInfo addresses them by index 0 to 20.
	/// </summary>
	public List<RecordPanelRecord> recordList;
	
	
	// Use this for initialization
	void Start () 
	{
		recordList = new List<RecordPanelRecord>();
		
		InitInfo();
	}
	
	public void OnFadeIn()
	{
		UpdateInfo();
	}
	
	public GameObject AddItem()
	{
		GameObject tempObj = null;
		
		// The new row is parented under the grid and its local transform reset: position at z -10
		// inside the grid, unit scale, and rotation x, y, z zeroed while w is kept.
		tempObj = (GameObject)Instantiate(itemPfbObj);
		tempObj.transform.parent = uiGrid.gameObject.transform;
		tempObj.transform.LookAt(uiGrid.gameObject.transform);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localRotation = new Quaternion(0, 0, 0, tempObj.transform.localRotation.w);
		recordList.Add(tempObj.GetComponent<RecordPanelRecord>());
		
		return tempObj;
	}
	
	public void InitInfo()
	{
		int i = 0;
		
		// 21 matches the highest index, 20, used by UpdateInfo; Reposition runs once after all
		// rows are added so the grid lays them out together.
		for(i = 0; i < 21; i++)
		{
			AddItem();
		}
		
		uiGrid.Reposition();
	}
	
	public void UpdateInfo()
	{
		int temp = 0;
		
		
		// Rows 0 to 4 hold record scores in a blue tint; later rows are white, except the coin
		// rows, which are gold and use the MoneyImg sprite as their unit, and the last row, purple
		// with CashImg.
		recordList[0].SetInfo("最高纪录", MyInfo.gUserInfo.GetBestRecord(), "分", null, new Color(0.278f, 0.804f, 0.898f, 1));
		recordList[1].SetInfo("最远奔跑距离", MyInfo.gUserInfo.GetBestDistance(), "米", null, new Color(0.278f, 0.804f, 0.898f, 1));
		recordList[2].SetInfo("本周最高纪录", MyInfo.gUserInfo.GetWeekBestRecord(), "分", null, new Color(0.278f, 0.804f, 0.898f, 1));
		recordList[3].SetInfo("历史最高纪录", MyInfo.gUserInfo.GetBeforeBestRecord(), "分", null, new Color(0.278f, 0.804f, 0.898f, 1));
		recordList[4].SetInfo("最近纪录", MyInfo.gUserInfo.GetRecentRecord(), "分", null, new Color(0.278f, 0.804f, 0.898f, 1));
		
		// Integer division by 60 drops the remainder: 3725 becomes 62.
		recordList[5].SetInfo("总游戏时间", MyInfo.gUserInfo.mTotalPlayTime/60, "分", null, new Color(1, 1, 1, 1));
		recordList[6].SetInfo("游戏进行回数", MyInfo.gUserInfo.mTotalPlayCnt, "次", null, new Color(1, 1, 1, 1));
		recordList[7].SetInfo("新纪录刷新回数", MyInfo.gUserInfo.mBestRecordCnt, "次", null, new Color(1, 1, 1, 1));
		recordList[8].SetInfo("排名第一回合数", MyInfo.gUserInfo.mFirstRecordCnt, "次", null, new Color(1, 1, 1, 1));
		recordList[9].SetInfo("总共移动距离", MyInfo.gUserInfo.mTotalDistance, "米", null, new Color(1, 1, 1, 1));
		recordList[10].SetInfo("累计分数", MyInfo.gUserInfo.mTotalScore, "分", null, new Color(1, 1, 1, 1));
		
		// Same totals as in RecordPanel: six monster kill counters here, four boss successes
		// below.
		temp = MyInfo.gUserInfo.mEnlistedCardKill 
				+ MyInfo.gUserInfo.mDeathCardKill
				+ MyInfo.gUserInfo.mFrogKill
				+ MyInfo.gUserInfo.mDishKill
				+ MyInfo.gUserInfo.mEggKill
				+ MyInfo.gUserInfo.mJokerKill;
		recordList[11].SetInfo("怪物击杀", temp, "杀", null, new Color(1, 1, 1, 1));
		
		temp = MyInfo.gUserInfo.mBossQueenSuccess 
					 + MyInfo.gUserInfo.mBossRabbitSuccess 
					 + MyInfo.gUserInfo.mBossKingSuccess 
					 + MyInfo.gUserInfo.mBossBugSuccess;
		recordList[12].SetInfo("Boss击杀", temp, "杀", null, new Color(1, 1, 1, 1));
		
		recordList[13].SetInfo("障碍物攻击回数", MyInfo.gUserInfo.mObstacleAttackCnt, "次", null, new Color(1, 1, 1, 1));
		recordList[14].SetInfo("障碍物破坏回数", MyInfo.gUserInfo.mObstacleKill, "次", null, new Color(1, 1, 1, 1));
		recordList[15].SetInfo("奖励事件（金币时刻）回数", MyInfo.gUserInfo.mEventCoinSeekerCnt, "次", null, new Color(1, 1, 1, 1));
		recordList[16].SetInfo("奖励事件（箱子）回数", MyInfo.gUserInfo.mEventBoxCnt, "次", null, new Color(1, 1, 1, 1));
		
		// An empty unit name together with a sprite name shows the sprite instead of text.
		recordList[17].SetInfo("获得金币数", MyInfo.gUserInfo.mTotalMoney, "", "MoneyImg", new Color(1, 0.98f, 0.215f, 1));
		recordList[18].SetInfo("获得水晶数", MyInfo.gUserInfo.mTotalCristal, "个", null, new Color(1, 1, 1, 1));
		
		recordList[19].SetInfo("使用的金币数", MyInfo.gUserInfo.mUseMoney, "", "MoneyImg", new Color(1, 0.98f, 0.215f, 1));
		recordList[20].SetInfo("使用的宝石数", MyInfo.gUserInfo.mUseCash, "", "CashImg", new Color(0.843f, 0.607f, 1, 1));
	}
}

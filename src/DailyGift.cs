/*
 * Runs a seven-day login reward streak whose state lives in PlayerPrefs. On Start, JudgeThisTime
 * compares today's date with the saved LastTime and picks one of two routes: OpenInNewDay for a
 * continued or broken streak, or OpenInToday for a repeat visit. The new-day route pays the reward
 * through GiveGift, advances the ContinuousLogin counter, redraws the day cards through
 * SetActivityShow and saves today through SetTodayAsNew. The reward panel is hidden in Awake and
 * shown by GiveGift. Separately, checkThread keeps the page checkboxes in step with a dragged
 * panel, and GiveAFriend and GiftBoxPresent add companions and bundle contents to the player's
 * stores.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class DailyGift : MonoBehaviour
{
	/// <summary>
	/// Static handle to the most recent DailyGift to run Awake.
	/// </summary>
	[System.NonSerialized]
	public static DailyGift Instance;
	private int today;
	/// <summary>
	/// Today's date at midnight, set in JudgeThisTime and saved by SetTodayAsNew, so SetTodayAsNew
	/// must not run before JudgeThisTime.
	/// </summary>
	private DateTime ThisTime;
	private DateTime LastTime;
	public DailyGiftPanel DailyGiftPanelScr;
	/// <summary>
	/// Expected to hold the seven day cards in order, since SetActivityShow indexes 0 to 6.
	/// </summary>
	public DailyGiftCard[] DailyCard;
	/// <summary>
	/// Three page checkboxes, one per 369-unit page of DragPanel; setpage indexes 0 to 2.
	/// </summary>
	public UICheckbox[] ActivityPages;
	public UIDraggablePanel DragPanel;
	/// <summary>
	/// Marker that SetActivityShow moves onto the latest reached day card.
	/// </summary>
	public GameObject QianDao;
   
   
	public void RefreshCheckbox()
	{
      // Runs as a coroutine so the checkbox tracking continues across frames while the panel
      // settles.
      StartCoroutine(checkThread());
	}
	
   /// <summary>
   /// Loops while the panel's x, truncated to an int, is more than 2 units away from a multiple of
   /// 369, meaning it sits between pages. The limits -184.5, -553.5 and -922.5 are the half-way
   /// points between pages. For example, x = -400 gives 400 % 369 = 31, so the loop keeps running
   /// and page 2 is selected. Positions below -922.5 change no checkbox.
   /// </summary>
   public IEnumerator checkThread()
   {
      int judegeint = ((int)DragPanel.transform.localPosition.x);
      
       while ( Mathf.Abs(judegeint)%369>2 && Mathf.Abs(judegeint)%369<367)
      {
         judegeint = ((int)DragPanel.transform.localPosition.x);
         if( DragPanel.transform.localPosition.x >=-184.5f )
            setpage(1);
         else if(DragPanel.transform.localPosition.x <-184.5f && DragPanel.transform.localPosition.x >=-553.5f )
            setpage(2);
         else if(DragPanel.transform.localPosition.x <-553.5f && DragPanel.transform.localPosition.x >=-922.5f )
            setpage(3);
         yield return null;
      }
   }
   public void setpage(int page)
   {
      // Checks exactly one of the three boxes; a page outside 1 to 3 matches no case and leaves
      // them all unchanged.
      switch (page)
      {
         case 1:
            ActivityPages[0].isChecked = true;
            ActivityPages[1].isChecked = false;
            ActivityPages[2].isChecked = false;
            break;
         case 2:
            ActivityPages[0].isChecked = false;
            ActivityPages[1].isChecked = true;
            ActivityPages[2].isChecked = false;
            break;
         case 3:
            ActivityPages[0].isChecked = false;
            ActivityPages[1].isChecked = false;
            ActivityPages[2].isChecked = true;
            break;
         
            
      }
   }

	public virtual void Awake ()
	{
		
		Instance = null;
		Instance = this;
		// The reward panel starts hidden, and GiveGift is the code that shows it.
		DailyGiftPanelScr.gameObject.SetActiveRecursively(false);
			
	}
	
	public virtual void Start ()
	{
    JudgeThisTime();
	}

	public void JudgeThisTime ()
	{
    ThisTime = GetTime();
    // A missing key falls back to a date far in the past, so a first run counts as a gap of two or
    // more days and starts at day 1.
    LastTime = DateTime.Parse(PlayerPrefs.GetString("LastTime" , "1992-4-13 00:00:00"));
    // Both values are midnight dates, because GetTime strips the time and SetTodayAsNew saves that
    // value, so the span is a whole number of days.
    TimeSpan PassTime = ThisTime - LastTime ;
    // A gap of exactly 1 day continues the streak and 2 or more breaks it. A gap of 0 or a
    // negative span only redraws the cards and pays no reward.
    if(PassTime.TotalDays==1)
      OpenInNewDay(true);
    else if(PassTime.TotalDays>=2)
      OpenInNewDay(false);
    else
      OpenInToday();
      Debug.Log("TotalDays"+PassTime.TotalDays);
      
	}

	public void OpenInNewDay (bool isConti)
	{
      // Runs once per new day, before the reward, on both the continued and the broken path.
      ScriptInfo.ClearMissionPlayerPrefs();

		var con = 0;
		con = PlayerPrefs.GetInt("ContinuousLogin", 0);
		if (isConti == true)
		{
			// After a full seven-day run the counter wraps, so the eighth consecutive day pays the
			// day-1 reward again.
			if (con == 7)
			{
				PlayerPrefs.SetInt("ContinuousLogin", 0);
            con = 0;
			}
         // Each case pays day con+1, stores con+1 and redraws the cards; for example, con = 3 pays
         // GiveGift(4) and saves 4. A stored value outside 0 to 6 matches no case, so nothing is
         // paid, but the date is still saved below.
         switch(con)
         {
            case 0:
               GiveGift(1);
               PlayerPrefs.SetInt("ContinuousLogin" , 1);
               SetActivityShow(1);
               break;
            case 1:
               GiveGift(2);
               PlayerPrefs.SetInt("ContinuousLogin" , 2);
               SetActivityShow(2);
               break;
            case 2:
               GiveGift(3);
               PlayerPrefs.SetInt("ContinuousLogin" , 3);
               SetActivityShow(3);
               break;
            case 3:
               GiveGift(4);
               PlayerPrefs.SetInt("ContinuousLogin" , 4);
               SetActivityShow(4);
               break;
            case 4:
               GiveGift(5);
               PlayerPrefs.SetInt("ContinuousLogin" , 5);
               SetActivityShow(5);
               break;
            case 5:
               GiveGift(6);
               PlayerPrefs.SetInt("ContinuousLogin" , 6);
               SetActivityShow(6);
               break;
            case 6:
               GiveGift(7);
               PlayerPrefs.SetInt("ContinuousLogin" , 7);
               SetActivityShow(7);
               break;
         }
        
         //签到
			SetTodayAsNew();
         
		}
		else if (isConti == false)
		{
         // A broken streak always restarts at day 1, whatever the stored counter held.
         GiveGift(1);
			PlayerPrefs.SetInt("ContinuousLogin", 1);
			SetActivityShow(PlayerPrefs.GetInt("ContinuousLogin"));
			SetTodayAsNew();
		}
	}

	public void GiveGift (int day)
	{   
		// Without the FirstLogin key, the fixed first-login text is shown and none of the
		// PlayerPrefs totals below are changed.
		if(!PlayerPrefs.HasKey("FirstLogin"))
		{
		DailyGiftPanelScr.SetLabelWorld("首次登陆，获得6000金币\n和10钻石！");
		DailyGiftPanelScr.gameObject.SetActiveRecursively(true);
		}
		else
		{
		var gift = string.Empty;
		// Each day adds to PlayerPrefs totals and records a TransactionInfo entry with the same
		// amount; item stocks are kept under "ItemCnt" plus an item number. A day outside 1 to 7
		// leaves the text empty but still opens the panel.
		switch (day)
		{
			case 1:
				gift = "第1天登陆，获得礼物6000金币\n和宝石10颗！";
            PlayerPrefs.SetInt("mMoney" , PlayerPrefs.GetInt("mMoney", 0) + 6000);
            PlayerPrefs.SetInt("mCash" , PlayerPrefs.GetInt("mCash", 0) + 10);
            TransactionInfo.AddTransactionInfo(30, 6000);
            TransactionInfo.AddTransactionInfo(31, 10);
				break;
			case 2:
				gift = "第2天登陆，获得礼物时间\n和冲刺道具！";
            PlayerPrefs.SetInt("ItemCnt"+14, PlayerPrefs.GetInt("ItemCnt"+14) + 1);
            PlayerPrefs.SetInt("ItemCnt"+13, PlayerPrefs.GetInt("ItemCnt"+13) + 1);
            TransactionInfo.AddTransactionInfo(21, 1);
            TransactionInfo.AddTransactionInfo(20, 1);
				break;
			case 3:
				gift = "第3天登陆，获得礼物体力2点\n和流星道具！";
            // mCoin is read with a default of 5, while the other totals here default to 0.
            PlayerPrefs.SetInt("mCoin" , PlayerPrefs.GetInt("mCoin", 5) + 2);
            PlayerPrefs.SetInt("ItemCnt"+11, PlayerPrefs.GetInt("ItemCnt"+11) + 1);
            TransactionInfo.AddTransactionInfo(32, 2);             
            TransactionInfo.AddTransactionInfo(18, 1);
				break;
			case 4:
				gift = "第4天登陆，获得礼物2000金币\n和顶级武器道具！";
            PlayerPrefs.SetInt("mMoney" , PlayerPrefs.GetInt("mMoney", 0) + 2000);
            PlayerPrefs.SetInt("ItemCnt"+12, PlayerPrefs.GetInt("ItemCnt"+12) + 1);
            TransactionInfo.AddTransactionInfo(30, 2000);
            TransactionInfo.AddTransactionInfo(19, 1);
				break;
			case 5:
				gift = "第5天登陆，获得礼物2500金币\n和护盾道具！";
            PlayerPrefs.SetInt("mMoney" , PlayerPrefs.GetInt("mMoney", 0) + 2500);
            PlayerPrefs.SetInt("ItemCnt"+15, PlayerPrefs.GetInt("ItemCnt"+15) + 1);
            TransactionInfo.AddTransactionInfo(30, 2500);
            TransactionInfo.AddTransactionInfo(22, 1);
				break;
			case 6:
				gift = "第6天登陆，获得礼物体力5点\n和复活道具！";
            PlayerPrefs.SetInt("mCoin" , PlayerPrefs.GetInt("mCoin", 5) + 5);
            PlayerPrefs.SetInt("ItemCnt"+16, PlayerPrefs.GetInt("ItemCnt"+16) + 1);
            TransactionInfo.AddTransactionInfo(32, 5);
            TransactionInfo.AddTransactionInfo(23, 1);
				break;
			case 7:
				gift = "第7天登陆，获得礼物宝石10颗\n和接力道具！";
            PlayerPrefs.SetInt("mCash" , PlayerPrefs.GetInt("mCash", 0) + 10);
            PlayerPrefs.SetInt("ItemCnt"+17, PlayerPrefs.GetInt("ItemCnt"+17) + 1);
            TransactionInfo.AddTransactionInfo(31, 10);
            TransactionInfo.AddTransactionInfo(24, 1);
				break;
		}
        // An active monthly card pays 10000 more on each rewarded day and counts down by one; with
        // 29 days left the counter drops to 28, and the text reports 28.
        if(PlayerPrefs.GetInt("MonthyCard", 0) > 0)
        { 
            PlayerPrefs.SetInt("MonthyCard" , PlayerPrefs.GetInt("MonthyCard") - 1);
            PlayerPrefs.SetInt("mMoney" , PlayerPrefs.GetInt("mMoney", 0) + 10000);
            gift = gift  + "\n月卡10000金已到账，剩余" +PlayerPrefs.GetInt("MonthyCard")+"天";
        }
        
        DailyGiftPanelScr.SetLabelWorld(gift);
		DailyGiftPanelScr.gameObject.SetActiveRecursively(true);
		}
	}


	public void OpenInToday ()
	{
			// Redraws the stored streak without paying anything; the counter must be 1 to 7 for
			// SetActivityShow to index the cards.
			SetActivityShow(PlayerPrefs.GetInt("ContinuousLogin"));
	}

	public void OpenPayment ()
	{
		UIControl.OpenPopupPanel(EUIPanel.eUIP_CashPurchase);
	}

	/// <summary>
	/// Saving ThisTime marks today as rewarded, so later starts on the same date take the
	/// OpenInToday path.
	/// </summary>
	public void SetTodayAsNew ()
	{
			Debug.Log("NewDay: " + ThisTime.ToString());
			PlayerPrefs.SetString("LastTime", ThisTime.ToString());
	}
	
	public void BackToDayOne ()
	{               
			// Resets only the counter, so the next consecutive-day login pays day 1.
			PlayerPrefs.SetInt("ContinuousLogin", 0);
	}

	public int GetContinousDay ()
	{
			return today;
	}

	public DateTime GetTime ()
	{
			// Midnight of the local date, which keeps every comparison in JudgeThisTime in whole
			// days.
			return DateTime.Now.Date;
	}

	public void SetActivityShow (int Day)
	{			
		    // Day must be 1 to 7; the marker takes the x of card Day-1 plus 10 and keeps its own y
		    // and z.
		    var value1 = DailyCard[Day-1].transform.localPosition.x+10;
		    var value2 = QianDao.transform.localPosition;
		    var endvalue = value2.x =value1;
          QianDao.transform.localPosition = value2;
			// Cards before Day get their tick and the rest are dimmed; for Day = 3, cards 0 to 2
			// are ticked and 3 to 6 are set to alpha 0.7. Neither call undoes the other's effect.
			for (int i = 0; i < Day; i++)
            DailyCard[i].SetThisDayOn();
			for (int j = Day; j < 7; j++)
            DailyCard[j].SetThisDayOff();
	}
   
   //赠送伙伴逻辑函数
   public void GiveAFriend (int index)
   {
      // PetLevel plus the shop index counts how many of that companion were given; a count of
      // exactly 10 stops further grants.
      int haveCnt = PlayerPrefs.GetInt("PetLevel" + index);
      if(haveCnt == 10)
         return;
      
      ScriptFriendInfo addFriend = new ScriptFriendInfo();
      // Fills addFriend from the shop entry so the inventory copy gets that entry's bonus ability
      // type and value.
      ShopInfo.GetScriptFriendInfo(ShopInfo.shopFriendList[index].mType,addFriend);
         MyInfo.gFriendInventory.AddItem(ShopInfo.shopFriendList[index].mType, 1,
                                      addFriend.mBonusAbilityType,
                                      addFriend.mBonusAbilityValue);
      ++haveCnt;
      PlayerPrefs.SetInt(("PetLevel" + index),haveCnt);

      // Notifies the UI layer with the companion's type after the new count is saved.
      UIControl.OnPacketEvent("OnAddFriend", ShopInfo.shopFriendList[index].mType);
   }
   
   //xx专属礼物赠送礼物礼包
   //index = 2 10000金币
   public void GiftBoxPresent (int index)
   {
      // Cases appear in the order 3, 1, 2, and any other index grants nothing. Items go both to
      // the PlayerPrefs count and to the in-memory item inventory.
      switch (index)
      {
         case 3:
             MyInfo.gUserInfo.AddCoin(20);
             PlayerPrefs.SetInt("ItemCnt"+12, PlayerPrefs.GetInt("ItemCnt"+12) + 10);
             MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[12].mType, 10);
             // Only bundle 3 sets this flag.
             PlayerPrefs.SetInt("FirstBuyPresent" , 1);
             break;
         case 1:
             PlayerPrefs.SetInt("ItemCnt"+17, PlayerPrefs.GetInt("ItemCnt"+17) + 20);
             MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[17].mType, 20);
             PlayerPrefs.SetInt("ItemCnt"+13, PlayerPrefs.GetInt("ItemCnt"+13) + 10);
             MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[13].mType, 10);
             MyInfo.gUserInfo.AddCoin(20);
             PlayerPrefs.SetInt("ItemCnt"+11, PlayerPrefs.GetInt("ItemCnt"+11) + 10);
             MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[11].mType, 10);
             break;
         case 2:
             // Adds 29 card days and pays today's 10000 at once; GiveGift then pays one of the
             // remaining days on each rewarded login.
             PlayerPrefs.SetInt("MonthyCard" , PlayerPrefs.GetInt("MonthyCard") + 29);
             SystemLog.AddLog("今日1万金币已经到账咯~");
             MyInfo.gUserInfo.AddMoney(10000);
             break;
         
      }
   }
}

/*
 * Refills the player's coins over time and shows a minutes:seconds countdown to the next one. It
 * checks about every 0.1 seconds, and only while the home scene allows updates.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MenuButtonPanelCoinLbl : MonoBehaviour
{

    public UILabel timeLbl;
    
    public DateTime localDateTime;
    [HideInInspector]
    public LocalTime localUpdateTime;
    public TimeSpan timeSpan;
    
    public MenuButtonPanelCoinLbl()
    {
     
    }
    
    virtual public void Awake()
    {        
        timeLbl.enabled = false;
    }
    
    virtual public void Update()
    {
        if(!HomeSceneMain.DoUpdate())
            return;

        if(!Define.IsUpdateTime(0.1f,localUpdateTime))
            return;
        
        // 靴子刷新
        if((MyInfo.gbChargeCoin)||(Define.MAX_DEFAULT_COIN <= MyInfo.gUserInfo.GetCoin()))
        {
            // When coins are being charged or are already at MAX_DEFAULT_COIN, the refresh time is
            // pinned to now. The countdown therefore starts from a full interval once coins drop
            // below the cap.
            timeLbl.enabled = false;
            
            MyInfo.gUserInfo.mCoinLastRefreshTime = DateTime.Now;
            PlayerPrefs.SetString("mCoinLastRefreshTime",DateTime.Now.ToString());
        }
        else
        {
            timeLbl.enabled = true;
            // The next refill is due one COIN_REFRESH_TIME_SECOND after the last refresh time.
            // Once that time passes, one coin is added and the refresh time moves forward by
            // exactly one interval rather than to now, so missed intervals are caught up one per
            // check.
            localDateTime = MyInfo.gUserInfo.mCoinLastRefreshTime.AddSeconds((double)Define.COIN_REFRESH_TIME_SECOND);

            if( 0 > localDateTime.CompareTo(DateTime.UtcNow.ToLocalTime()))
            {
                MyInfo.gUserInfo.AddCoin(1);
                SystemLog.AddLog("补充一只靴子.");

                MyInfo.gUserInfo.mCoinLastRefreshTime =localDateTime;
                PlayerPrefs.SetString("mCoinLastRefreshTime",localDateTime.ToString());

                if(MyInfo.gUseNetwork)
                    MyInfo.gPacketProcess.send_CS_R_CHARGE_COIN();

            }                
            // The remaining time is formatted from Minutes and Seconds only, so hours are dropped;
            // for example, 4 min 7 s shows as 04:07.
            timeSpan =localDateTime.Subtract(DateTime.UtcNow.ToLocalTime()); // system date time
            timeLbl.text = timeSpan.Minutes.ToString("#00:")+timeSpan.Seconds.ToString("#00");
        }      
    }

   virtual public void Main() { }

}

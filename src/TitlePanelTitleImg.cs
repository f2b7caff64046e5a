/*
 * Handles a tap on the title image only while the login state is touch-wait. The tap shows the
 * mission panel and moves to the game-server login state. It then starts the tutorial when the
 * NeedTeach pref is 1, or opens the present panel otherwise. The tutorial grant runs only when the
 * AddedMoney key is absent, and the login grant runs while FirstLogin is not 1. InitPopupPanel
 * follows the same flow without the state change and starts the tutorial only while AddedMoney is
 * absent.
 */
using UnityEngine;

[System.Serializable]
public class TitlePanelTitleImg : MonoBehaviour
{
	public GameObject toturial;
	
	public virtual void  OnClick (  )  {
		if (HomeSceneMain.IseLS_TouchWait())
		{
			missionPanel.ShowPanel();
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoginGameServer);
			Debug.Log ("Show Teach");
			
			if(toturial != null && PlayerPrefs.GetInt ("NeedTeach") == 1)
			{
				if(!PlayerPrefs.HasKey ("AddedMoney"))
				{
					AddMoneyLater();
				}
				toturial.SendMessage("GotoTutorial", 0);
				
			}
			else
			{
				PrestentPanel.SendMessage("InitPresentPanel");
			}
			
			if(PlayerPrefs.GetInt("FirstLogin") != 1)
			{
				AddLoginMoneyLater();
			}
		}
	}

	public MissionPanel missionPanel;
	public GameObject PrestentPanel;
	
	public virtual void  InitPopupPanel (  )  {		
		missionPanel.ShowPanel();
		
		if(toturial != null && PlayerPrefs.GetInt ("NeedTeach") == 1)
		{
			if(!PlayerPrefs.HasKey ("AddedMoney"))
			{
				toturial.SendMessage("GotoTutorial", 0);
			}			
		}
		else
		{
			PrestentPanel.SendMessage("InitPresentPanel");
		}
	
		if(PlayerPrefs.GetInt("FirstLogin") != 1)
		{
			AddLoginMoneyLater();
		}
	}
	
	public virtual void AddMoneyLater()
	{
		MyInfo.gUserInfo.AddCash(10);
		MyInfo.gUserInfo.AddMoney(500);
		TransactionInfo.AddTransactionInfo(30, 500);
		TransactionInfo.AddTransactionInfo(31, 10);
	}
	
	public virtual void AddLoginMoneyLater()
	{
		MyInfo.gUserInfo.AddCash(10);
		MyInfo.gUserInfo.AddMoney(6000);
		// Saved too: on the title tap the offline login reloads the profile from PlayerPrefs next.
		PlayerPrefs.SetInt("mCash", MyInfo.gUserInfo.GetCash());
		PlayerPrefs.SetInt("mMoney", MyInfo.gUserInfo.GetMoney());
		
		TransactionInfo.AddTransactionInfo(30, 6000);
		TransactionInfo.AddTransactionInfo(31, 10);
		
		// Once FirstLogin is 1, neither OnClick nor InitPopupPanel grants the login bonus again.
		PlayerPrefs.SetInt("FirstLogin", 1);
	}
}

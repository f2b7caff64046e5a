using System;
using System.IO;
using UnityEngine;
using Xunit;
public class ScratchI11
{
	[Fact]
	public void Scratch()
	{
		string data = TestHost.NewDataFolder();
		EngineHost.SetDataFolder(data);
		PlayerPrefs.SetInt("mTutorial", 0); PlayerPrefs.SetInt("NeedTeach", 3); PlayerPrefs.SetInt("FirstTeach", 2);
		PlayerPrefs.SetInt("FirstGame", 0); PlayerPrefs.SetInt("PlayerLevel0", 25);
		PlayerPrefs.SetString("RankList", "Rival;;30");
		HostConsole con = TestHost.Start(data);
		UnityEngine.Random.seed = 1;
		string log = con.Run("frames 30", "click TitleImg", "frames 10");
		RankPanelRankBar rival = GameObject.Find("RankPanel/RankList/Grid/RankBar(Clone)").GetComponent<RankPanelRankBar>();
		rival.versusBtn.GetComponent<RankPanelVersusBtn>().OnClick();
		log += con.Run("wait 1.1", "click InforMsgPanel/YesBtn", "frames 3", "click VersusStartBtn", "wait 4.5", "frames 2", "click PresentPanelWhileBoos/NoBtn");
		for (int i = 0; i < 120 && Application.loadedLevelName == "PlayStage"; i++)
		{
			log += con.Run("wait 1");
			GameObject b = GameObject.Find("VsBoss(Clone)");
			if (b != null) log += i + " boss " + b.transform.position + " hp " + b.GetComponent<VsBoss>().HP + " dead " + b.GetComponent<VsBoss>().isDead + "\n";
			if (GameObject.Find("ReStartPanel") != null) log += i + " dead\n";
		}
		log += con.Run("frames 10", "show", "wait 1.1", "click VersusPanel/BoastBtn", "wait 1.1", "show InforMsgPanel", "click InforMsgPanel/YesBtn", "frames 3", "click VersusPanel/OkBtn", "frames 3", "show RankPanel");
		File.WriteAllText("/tmp/i11/scratch.txt", log);
	}
}

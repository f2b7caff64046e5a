// The HomeScene panels on the way to a run and back: the start button on the menu bar (StartBtnEvent:
// the first tap opens the item shop, the next starts), the menu bar's MunuButtonPanel (OnGameStart to
// the loading state), the loading window (GameLoadingPanel, 3 s after its tween to "PlayStage"), the
// result window (ResultPanel) and the popups the result opens (best record, rank-up, level-up).
using UnityEngine;

public static partial class Scenes
{
	static void HomeRun(UIState ui)
	{
		string bar = Normal + "/MenuButtonPanel";
		MunuButtonPanel mb = Get<MunuButtonPanel>(bar);
		StartBtnEvent start = Button(bar + "/StartBtn", typeof(StartBtnEvent)).GetComponent<StartBtnEvent>();
		start.toturial = ui.toturial != null ? ui.toturial : Obj(Popup + "/ToturialPanel");
		Label(bar + "/StartBtn/Label", "开始");
		mb.normalStartBtnObj = start.gameObject;
		mb.versusStartBtnObj = Button(bar + "/VersusStartBtn");
		mb.versusStartBtnObj.SetActive(false);

		ui.gameLoadingPanelGameObj = GameLoadingPanel();
		ui.ResultPanelGameObj = ResultPanel(ui);
		ui.bestRecordPanelGameObj = BestRecordPanel();
		ui.levelUpPanelObj = LevelUpPanel();
	}

	static GameObject GameLoadingPanel()
	{
		string p = Normal + "/GameLoadingPanel";
		GameObject go = Panel(Normal, "GameLoadingPanel", EUIPanel.eUIP_GameLoading, typeof(GameLoadingPanel));
		GameLoadingPanel gl = go.GetComponent<GameLoadingPanel>();
		gl.inforImg = Get<UISprite>(p + "/InforImg");
		gl.descLbl = Label(p + "/DescLbl");
		gl.missionDescLbl = Label(p + "/MissionDescLbl");
		return go;
	}

	/// <summary>The result window with the rank-up popup it hands to GameResultManager.</summary>
	static GameObject ResultPanel(UIState ui)
	{
		string p = Menu + "/ResultPanel";
		GameObject go = Panel(Menu, "ResultPanel", EUIPanel.eUIP_Result, typeof(ResultPanel), typeof(AudioSource));
		ResultPanel rp = go.GetComponent<ResultPanel>();
		rp.audioSource = go.GetComponent<AudioSource>();
		rp.distanceLbl = Label(p + "/DistanceLbl");
		rp.killLbl = Label(p + "/KillLbl");
		rp.bonusLbl = Label(p + "/BonusLbl");
		rp.recordLbl = Label(p + "/RecordLbl");
		rp.moneyLbl = Label(p + "/MoneyLbl");
		rp.expLbl = Label(p + "/ExpLbl");
		rp.missionLbl2 = Label(p + "/MissionCountLbl");
		rp.friendListObj = Obj(p + "/FriendList");

		string r = Popup + "/RankUpPanel";
		GameObject rank = PopupPanel("RankUpPanel", typeof(RankUpPanel));
		RankUpPanel ru = rank.GetComponent<RankUpPanel>();
		ru.myRankBar = RankBar(r + "/MyRankBar");
		ru.friendRankBar = RankBar(r + "/FriendRankBar");
		Button(r + "/OkBtn", typeof(RankUpPanelOkBtn));
		rp.rankUpPanel = ru;
		ui.rankUpPanelGameObj = rank;
		return go;
	}

	static RankUpPanelRankBar RankBar(string path)
	{
		RankUpPanelRankBar b = Get<RankUpPanelRankBar>(path);
		b.rankLbl = Label(path + "/RankLbl");
		b.levelLbl = Label(path + "/LevelLbl");
		b.nameLbl = Label(path + "/NameLbl");
		b.bestRecordLbl = Label(path + "/BestRecordLbl");
		Tween(b.gameObject, null, null);
		return b;
	}

	static GameObject BestRecordPanel()
	{
		string p = Popup + "/BestRecordPanel";
		GameObject go = PopupPanel("BestRecordPanel", typeof(BestRecordPanel), typeof(AudioSource));
		BestRecordPanel bp = go.GetComponent<BestRecordPanel>();
		bp.audioSource = go.GetComponent<AudioSource>();
		bp.distanceLbl = Label(p + "/DistanceLbl");
		bp.scoreLbl = Label(p + "/ScoreLbl");
		bp.beforeBestRecordLbl = Label(p + "/BeforeBestRecordLbl");
		bp.curBestRecordLbl = Label(p + "/CurBestRecordLbl");
		Button(p + "/OkBtn", typeof(BestRecordPanelOkBtn));
		return go;
	}

	static GameObject LevelUpPanel()
	{
		string p = Popup + "/LevelUpPanel";
		GameObject go = PopupPanel("LevelUpPanel", typeof(LevelUpPanel));
		LevelUpPanel lp = go.GetComponent<LevelUpPanel>();
		lp.levelLbl = Label(p + "/LevelLbl");
		lp.cashLbl = Label(p + "/CashLbl");
		lp.moneyLbl = Label(p + "/MoneyLbl");
		lp.scoreBonusLbl = Label(p + "/ScoreBonusLbl");
		Button(p + "/OkBtn", typeof(ClosePopupBtn)).GetComponent<ClosePopupBtn>().panelID = EUIPanel.eUIP_LevelUpPanel;
		return go;
	}
}

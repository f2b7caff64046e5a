/*
 * Single entry point for the in-game HUD: it shows or hides popups, fires one msgPanel message per
 * game event, drives the event gauge, and forwards button, bonus, versus-friend and description
 * calls to gamePanel and descriptionPanel. Because descriptionPanel is the in-game variant, the
 * description calls also clear and set GameManager.MessageFinish and
 * TutorialManager.MessageFinish.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class HUDControl  : MonoBehaviour {
	public GamePanel gamePanel;							// ゲームパネル
	public GameObject menuPanel;						// ゲームメニューパネル
	public HUDMsgPanel msgPanel;						// メッセージパネル	
	public HUDEventGage eventGage;						// イベントゲイジ
	public GameObject	reStartPanel;					// ゲーム再開パネル
	public GameObject	shopTipPanel;					// ゲームショップTipパネル
	public DescriptionPanelInGame descriptionPanel;
	public bool shopProp;	// ショップ通知パネルから、ショップを開くときに、プロフを開くのか否か.
	public GameObject	awardPanel;						// 懸賞パネル
	public GameObject	presentPanel;					// プレゼントパネル
	public GameObject	presentPanelWhileBoos;			// ボスが来ている間のプレゼントパネル
	
	public virtual void  SetActiveMenuPanel ( bool flag  ){
		menuPanel.SetActive(flag);
	}
	
	/// <summary>
	/// OnFadeIn goes out after the active change, for false as well as true; DontRequireReceiver
	/// avoids an error when no script on the panel has that method.
	/// </summary>
	public virtual void  SetActiveReStartPanel ( bool flag  ){
		reStartPanel.SetActive(flag);
		reStartPanel.SendMessage("OnFadeIn", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void  SetActivePresentPanel ( bool flag  ){
		presentPanel.SetActive(flag);
	}

	public virtual void  SetActivePresentPanelWhileBoos ( bool flag  ){
		presentPanelWhileBoos.SetActive(flag);
	}
	
	/// <summary>
	/// The panel is activated before SetStateType is broadcast to it and its children; shopProp is
	/// stored whether the panel is shown or hidden.
	/// </summary>
	public virtual void  SetActiveShopTipPanel ( bool flag, bool Prop, EHudShopMsgItem type  ){
		shopTipPanel.SetActive(flag);
		shopProp = Prop;
		shopTipPanel.BroadcastMessage("SetStateType", type, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// InitPopupPanel with the award index is sent only when showing; hiding just deactivates the
	/// panel.
	/// </summary>
	public virtual void  SetActiveAwardPanel ( bool flag, int awardIndex  ){
		awardPanel.SetActive(flag);
		// InitPopupPanel に受賞タイプを渡して、//
		// 該当する Messag Panel をOnにする
		if(flag){
			awardPanel.SendMessage("InitPopupPanel", awardIndex, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// メッセージを十二に分ける！. 
	/// </summary>
	
	public virtual void  OnGameStart (){
		msgPanel.FireGameStartMsg();//ゲームスタートメッセージを再び.
	}
	
	public virtual void  OnBonusTimeStart (){
		msgPanel.FireBonusTimeMsg();//ボーナスタイムメッセージを再び.
	}
	
	public virtual void  OnGameEnd (){
		msgPanel.FireGameEndMsg();//ゲームエンドメッセージを再び.			
	}
	
	public virtual void  OnEventBoss (){
		msgPanel.FireBossMsg();//ボスメッセージを再び.				
	}
	
	public virtual void  OnEventBossAlert (){
		msgPanel.FireBossTimeMsg();//ボスアラートメッセージを再び.				
	}
	
	public virtual void  OnEventTimeAttack (){
		// Handler and message names differ here: this fires the enemy-down message, as
		// OnEventBossAlert fires the boss-time one and OnEventCoinRush the get-money one.
		msgPanel.FireEnemyDownMsg();//時間攻撃メッセージを再び.				
	}
	
	public virtual void  OnEventFail (){
		msgPanel.FireFailMsg();//ミッション失敗メッセージを再び.				
	}
	
	public virtual void  OnEventCoinRush (){
		msgPanel.FireGetMoneyMsg();//お金獲得メッセージを再び.				
	}
	
	public virtual void  OnEventCoinBox (){
		msgPanel.FireGoldboxMsg();//ゴルデンボックスメッセージを再び.				
	}
	
	public virtual void  OnEventSuccess (){
		msgPanel.FireSuccessMsg();//ミッション成功メッセージを再び.				
	}
	
	public virtual void  OnWarning (){
		msgPanel.FireWarningMsg();//WARNIGGメッセージを再び.				
	}
	
	public virtual void  OnSpeedUp (){
		msgPanel.FireSpeedUpMsg();//速力アップメッセージを再び.				
	}
	
	
	public virtual void  SetFillAmount ( float fillAmount  ){
		eventGage.SetFillAmount(fillAmount);
	}
	
	public virtual void  SetGageFire ( bool flag  ){
		eventGage.SetGageFire(flag);
	}
	
	public virtual void  SetGageBossIcon ( int type  ){
		eventGage.SetGageBossIcon(type);
	}
	
	//-----------------------------//
	public virtual void  SetEnable ( bool enable  ){
		// Locks or unlocks both item buttons; SetEnableInTutorial does the same for the left one
		// only.
		gamePanel.SetEnable(enable);
	}
	
	public virtual void  SetEnableInTutorial ( bool enable  ){
		gamePanel.SetEnableInTutorial(enable);
	}
	
	public virtual void  ClearBonus (){
		gamePanel.ClearBonus();
	}
	
	public virtual void  BonusOn ( int type  ){
		gamePanel.BonusOn(type);
	}
	
	public virtual void  SetActiveVsFriendPanel ( bool flag  ){
		gamePanel.SetActiveVsFriendPanel(flag);
	}
	
	public virtual void  SetVsFriendName ( String name  ){
		gamePanel.SetVsFriendName(name);
	}
	
	public virtual void  SetVsFriendRank ( int rank  ){
		gamePanel.SetVsFriendRank(rank);
	}
	
	public virtual void  SetVsFriendScore ( int score  ){
		gamePanel.SetVsFriendScore(score);
	}
	
	public virtual void  SetVsFriendImg ( String url  ){
		gamePanel.SetVsFriendImg(url);
	}
	
	public virtual void  Combo ( int combo, int point  ){
		gamePanel.Combo(combo,point);
	}
	
	public virtual void  SetPassiveShield ( bool flag  ){
		gamePanel.SetPassiveShield(flag);
	}
	
	public virtual void  SetHUDPosition ( EOptionHUDPosition HUDType  ){
		gamePanel.SetHUDPosition(HUDType);
	}
	
	public virtual void  SetDirectionKey ( bool flag  ){
		gamePanel.SetDirectionKey(flag);
	}
	
	public virtual void  SetDescriptionPanel ( bool flag  ){
		// Hiding also clears the text through ClearText, while isFinish and MessageFinish keep
		// their values.
		descriptionPanel.SetTextPanel(flag);
	}
	
	public virtual void  SetDescriptionText ( String text  ){
		// An empty text is ignored, so MessageFinish keeps its earlier value.
		descriptionPanel.SetDescriptionText(text);
	}
	
	public virtual void  SetDescriptionTextFull (){
		descriptionPanel.SetDescriptionTextFull();
	}
	
	public virtual void  SetActiveTouchBtn ( bool flag  ){
		descriptionPanel.SetActiveTouchBtn(flag);
	}
	
	public virtual void  SetTouchBtnPos ( Vector2 position  ){
		descriptionPanel.SetTouchBtnPos(position);
	}
	
	public virtual void  PauseDescriptionPanel (){
		// Pause toggles, so a second call resumes the typing.
		descriptionPanel.Pause();
	}
}

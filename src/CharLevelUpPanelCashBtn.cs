/*
 * Buys a bonus-ability raise for the panel's character with cash. A zero price skips charging; a
 * failed charge opens the cash link and stops before anything is granted. After that it
 * re-initializes the mission detail popup, adds 1 to the character's bonus ability value and
 * broadcasts OnUpdateBonusAbility.
 */
using UnityEngine;

[System.Serializable]
public class CharLevelUpPanelCashBtn : MonoBehaviour {
	public CharLevelUpPanel charLevelUpPanel ;
	public UILabel priceLbl;
	
	public virtual void Awake() {
		priceLbl.text = Define.PRICE_CHAR_BONUSABILITY_UP_CASH.ToString("#0") ;
	}
	
	public virtual void OnClick() {
		if( 0 != Define.PRICE_CHAR_BONUSABILITY_UP_CASH ) {
			if( !MyInfo.gUserInfo.SubtractCash(Define.PRICE_CHAR_BONUSABILITY_UP_CASH)) { UIControl.OnLinkCash(); return; }
		}
		//팝업이 하나만 오픈되니, 처리하자.
		var missionDetailPanel = GameObject.Find("MissionDetailPanel");
		// RequireReceiver makes Unity report an error if MissionDetailPanel has no InitPopupPanel
		// handler.
		missionDetailPanel.SendMessage("InitPopupPanel", EUIPanel.eUIP_BLANK, SendMessageOptions.RequireReceiver );		
		missionDetailPanel.SendMessage("InitPopupPanel", EUIPanel.eUIP_MissionDetailPanel, SendMessageOptions.RequireReceiver );	
			
		MyInfo.gCharInventory.AddBonusAbilityValue( charLevelUpPanel.charType, 1 );
		UIControl.OnPacketEvent( "OnUpdateBonusAbility" );
		
	}
}

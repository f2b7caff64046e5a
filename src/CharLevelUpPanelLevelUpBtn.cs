/*
 * Raises the panel's character by one weapon level. OnClick reads the owned count, which is both
 * the current level and the index into the price table. It stops at max level and opens the money
 * or cash link when a nonzero price exceeds the balance; otherwise OnYes runs UpgradeWeapon. With
 * networking on, UpgradeWeapon only sends a buy request. Offline, it deducts both prices, adds one
 * to the inventory, increments a saved level counter and broadcasts OnCharLevelUp.
 */
using UnityEngine;

[System.Serializable]
public class CharLevelUpPanelLevelUpBtn : MonoBehaviour {
	public CharLevelUpPanel charLevelUpPanel;
	public GameObject toturial;
	
	public virtual void OnClick() {
		var index = charLevelUpPanel.shopItemIndex;
		var info = new InvenItemInfo();
		if( MyInfo.gCharInventory.GetInfo(ShopInfo.shopCharList[ index ].mType, info )) {
			var weaponLevel = 0;
			
			if( Define.MAX_WEAPON_LEVEL <= info.mCnt ) return;
			
			// For example, at level 3 the cost is read from mWeaponPrice[3], the price of reaching
			// level 4.
			weaponLevel = info.mCnt;				
			
			if( 0 != ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceMoney &&
				MyInfo.gUserInfo.GetMoney() < ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceMoney ) { 
				UIControl.OnLinkMoney();
				return ;
			}
			if( 0 != ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceCash &&
				MyInfo.gUserInfo.GetCash() < ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceCash ) { 
				UIControl.OnLinkCash();
				return ;
			}	
			OnYes();
			
			if( null != toturial && LogMsgPanel.IsTeaching == true)
				toturial.SendMessage("GotoTutorial", TUTORIAL.TUT_STEP26);	
		}
	}

	public virtual void OnYes() {
		var index = charLevelUpPanel.shopItemIndex;
		if( null != toturial && LogMsgPanel.IsTeaching == true ) {
			toturial.SendMessage("GotoTutorial", TUTORIAL.TUT_STEP26);	
		}		
		
		UpgradeWeapon( index );
	}		

	public virtual void UpgradeWeapon( int index ) {
		var weaponLevel = 0;
		
		var info	 = new InvenItemInfo();		
		if( !MyInfo.gCharInventory.GetInfo( ShopInfo.shopCharList[ index ].mType, info ) ) return ;
			
		// The max check is repeated here, so OnYes and this method do not depend on OnClick having
		// run first.
		if( Define.MAX_WEAPON_LEVEL <= info.mCnt ) {
			SystemLog.AddLog( "武器达到最高等级." );
			return;
		}
		
		weaponLevel = info.mCnt;
		
		if( MyInfo.gUseNetwork ) {
			MyInfo.gPacketProcess.send_CS_R_BUY_ITEM( ShopInfo.shopCharList[ index ].mType, 1, 1, ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceCash,
										ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceMoney, 0, 0 );
		}
		else {
			// Offline, both prices are deducted here; on the click path, the balance checks in
			// OnClick have already run.
			MyInfo.gUserInfo.SubtractMoney( ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceMoney );
			MyInfo.gUserInfo.SubtractCash( ShopInfo.shopCharList[ index ].mWeaponPrice[weaponLevel].mPriceCash  );
		
			var missionDetailPanel = GameObject.Find("MissionDetailPanel");
			missionDetailPanel.SendMessage("InitPopupPanel", EUIPanel.eUIP_BLANK, SendMessageOptions.RequireReceiver );		
			missionDetailPanel.SendMessage("InitPopupPanel", EUIPanel.eUIP_MissionDetailPanel, SendMessageOptions.RequireReceiver );	
			
			MyInfo.gCharInventory.AddItem(ShopInfo.shopCharList[ index ].mType, 1, 0, 0 );
				
			// The key is "PlayerLevel" plus the shop slot index. It goes up by one per upgrade,
			// separately from the inventory count.
			var lv = PlayerPrefs.GetInt("PlayerLevel" + index );		
			
			lv++;
			PlayerPrefs.SetInt("PlayerLevel" + index, lv );	
			
			UIControl.OnPacketEvent( "OnCharLevelUp" );
		}
	}
}

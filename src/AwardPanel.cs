/*
 * Fills a reward popup with an icon and caption chosen by a numeric reward type, and for some
 * types also grants the reward. InitPopupPanel picks either the network award or a local script
 * award by index. The two single-argument SetInfo overloads set or clear the message label, then
 * pass the type and two parameters to the three-argument SetInfo, which branches on types 1 to 6.
 * Only type 1 and item rewards of type 2 change player state; friend rewards and types 3 to 6 only
 * change the display.
 */
using UnityEngine;

[System.Serializable]
public class AwardPanel : MonoBehaviour {
	public UISprite awardImg;
	public UILabel awardDescLbl;
	public UILabel rewardMsgLbl;
	
	public UIAtlas iconAtlas01;
	public UIAtlas iconAtlas02;
		
	//경품 현황 보여 주기.
	public virtual void InitPopupPanel( int awardIndex ) {
		// With networking on, awardIndex is ignored and the award last stored in
		// MyInfo.gNetworkEventAwardInfo is shown.
		if( MyInfo.gUseNetwork ) {
			SetInfo( MyInfo.gNetworkEventAwardInfo );
		}
		else {
			SetInfo( ScriptInfo.gScriptEventAwardInfo[awardIndex] );			
		}
		
	}
	
	public virtual void SendPresent() {		
		awardImg.spriteName = "ItemIcon09";
		awardDescLbl.text = "礼盒" + "X" + 1 ;
	}
	
	public virtual void SetInfo( int rewardType, int rewardParam01, int rewardParam02 ) {
		
		if( 1 == rewardType ) {
			awardImg.atlas = iconAtlas01;
			awardImg.spriteName = "MoneyPurchseIconImg3";
			// The format "+ #0" puts a literal plus and a space before the number, so 500 shows as
			// "+ 500".
			awardDescLbl.text = rewardParam01.ToString( "+ #0" );
			
			var recordMgr = GameObject.Find("RecordManager");
			// Only one of the two paths runs: the RecordManager message when that object is in the
			// scene, otherwise a direct AddMoney.
			if( null != recordMgr ) {
				recordMgr.SendMessage( "AddMoneyCoin", rewardParam01 );
			}
			else {
				MyInfo.gUserInfo.AddMoney( rewardParam01 );
			}			
			
		}
		else if( 2 == rewardType ) {
			awardImg.atlas = iconAtlas01;
			// Item and friend ids share type 2. An id that matches neither, or whose script lookup
			// fails, leaves the sprite and label unchanged.
			if( ScriptInfo.IsItem( rewardParam01 ) ) {
				var item = new ScriptItemInfo();
				if( ShopInfo.GetScriptItemInfo( rewardParam01, item ) ) {
					awardImg.spriteName = item.mIconSpriteName;
					awardDescLbl.text = item.mName;					
					AddItem( rewardParam01 );
				}			
			}
			else if( ScriptInfo.IsFriend( rewardParam01 ) ) {
				var friend = new ScriptFriendInfo();
				if( ShopInfo.GetScriptFriendInfo( rewardParam01, friend ) ) {
					awardImg.spriteName = friend.mIconSpriteName;
					awardDescLbl.text =  friend.mName;
				}
			}
		}
		else if( 3 == rewardType ) {
			awardImg.atlas = iconAtlas01;
			awardImg.spriteName = "CashPurchseIconImg2";
			awardDescLbl.text = rewardParam01.ToString( "+ #0" );
		}
		else if( 4 == rewardType ) {
			awardImg.atlas = iconAtlas02;
			awardImg.spriteName = "Icon18";																
			awardDescLbl.text = rewardParam01.ToString( "+ #0" );
		}
		else if( 5 == rewardType ) {
			awardImg.atlas = iconAtlas01;
			awardImg.spriteName = "ShopItemIcon10";	
			awardDescLbl.text = rewardParam01.ToString( "+ #0" );			
		}
		else if ( 6 == rewardType )
		{
			awardImg.atlas = iconAtlas02;
			awardImg.spriteName = "Icon25";																
			awardDescLbl.text = rewardParam01.ToString( "+ #0 P" );
		}
		
	}
	
	
	public virtual void AddItem( int rewardParam01 ) {
		var index = 0;
		var param = rewardParam01;
		
		// Maps the eight item ids to shop slots 11 to 18, so 0x00030003 gives slot 13. Any other
		// id leaves index at 0, and slot 0 is granted.
		if( 0x00030001 == param ) { 		index = 11; }
		else if( 0x00030002 == param ) { 	index = 12; }
		else if( 0x00030003 == param ) { 	index = 13; }
		else if( 0x00030004 == param ) { 	index = 14; }
		else if( 0x00030005 == param ) { 	index = 15; }
		else if( 0x00030006 == param ) { 	index = 16; }
		else if( 0x00030007 == param ) { 	index = 17; }
		else if( 0x00030008 == param ) { 	index = 18;	}

		MyInfo.gItemInventory.AddItem( ShopInfo.shopItemList[index].mType, 1 );
		// The saved count under "ItemCnt" plus the slot index goes up by the slot's mCnt,
		// separately from the inventory add of one.
		var lv = PlayerPrefs.GetInt("ItemCnt" + index );
		lv += ShopInfo.shopItemList[index].mCnt;
		PlayerPrefs.SetInt("ItemCnt" + index, lv );					 
	}		
		
	public virtual void SetInfo( EventAwardInfo eventAwardInfo ) {
		// Event awards carry no message, so the label is cleared to avoid leaving text from a
		// previous reward.
		rewardMsgLbl.text = string.Empty;
		SetInfo( eventAwardInfo.mType, eventAwardInfo.mParam01, eventAwardInfo.mParam02 );		
	}	
	
	public virtual void SetInfo( RewardInfo rewardInfo ) {
		rewardMsgLbl.text = rewardInfo.mMsg;
		SetInfo( rewardInfo.mType, rewardInfo.mParam01, rewardInfo.mParam02 );
	}
}

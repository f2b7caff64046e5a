/*
 * Shows one character's shop page: icon, name, description, level gauge, current and next ability
 * gauges, prices and bonus ability text. SetInfo must run first to store the shop slot and its
 * character type. UpdateInfo then treats the owned count in the character inventory as the level.
 * It shows a purchase view when that count is zero and an upgrade view otherwise. The fade-in,
 * level-up, bonus-ability and add-character handlers all just call UpdateInfo; the level-up
 * handler also restarts the effect object.
 */
using UnityEngine;

[System.Serializable]
public class CharLevelUpPanel : MonoBehaviour {

	public UISprite charImg;
	public UILabel nameLbl;
	public UILabel descLbl;

	public UILabel levelLbl;
	public UIFilledSprite levelGageUIFilledSprite;
	public UILabel priceLbl;

	public CharShopPanelAbilityCage curAbilityGage;
	public CharShopPanelAbilityCage afterAbilityGage;	

	public UIImageButton levelUpBtn;
	
	[HideInInspector]
	public int charType;
	[HideInInspector]
	public int shopItemIndex;
	
	public GameObject afterState;
	public GameObject purchaseState;
	public GameObject cashBuyBtnObj;
	public GameObject moneyBuyBtnObj;
	public UILabel cashBuyPriceLbl;
	public UILabel moneyBuyPriceLbl;
	public UILabel missionDescLbl;
	public UILabel bonusAbilityDescLbl01;
	public UILabel bonusAbilityDescLbl02;
	public UILabel afterBonusAbilityDescLbl01;
	public UILabel afterBonusAbilityDescLbl02;
	public GameObject levelUpEffectObj;

	
	//처음 나타날때 셋팅 값을 보여준다.
	public virtual void OnFadeIn() {
		UpdateInfo();
		levelUpEffectObj.SetActive(false);
	}
	
	//캐릭터 레벨이 상승했을 때
	public virtual void OnCharLevelUp() {
		UpdateInfo();
		// Turning the effect off before turning it on restarts it even if it is still active from
		// an earlier level-up.
		levelUpEffectObj.SetActive(false);
		levelUpEffectObj.SetActive(true);
	}	
	
	//캐릭터 능력치가 강화되었을 때
	public virtual void OnUpdateBonusAbility() {
		UpdateInfo();
	}
	
	public virtual void OnAddChar(  int type ) {
		UpdateInfo();
	}
	
	public virtual void SetInfo(  int index  ) {
		shopItemIndex = index;
		charType = ShopInfo.shopCharList[ index ].mType;
	}
	
	public virtual void UpdateInfo() {
		int cnt = MyInfo.gCharInventory.GetItemCnt( charType );
		var charInfo = new ScriptCharInfo();
		// If the script has no entry for this type, only a log line is written and the panel keeps
		// its previous contents.
		if( !ShopInfo.GetScriptCharInfo( charType, charInfo )) {
			SystemLog.AddLog( "脚本错误." );
			return ;
		}
		var info = new InvenItemInfo();
		MyInfo.gCharInventory.GetInfo( charInfo.mType, info );
		
		charImg.spriteName = charInfo.mIconSpriteName;
		descLbl.text = charInfo.mDesc;		
		nameLbl.text = charInfo.mName;
		
		float curLevelGage =  cnt;
		float maxLevelGage = (float)Define.MAX_WEAPON_LEVEL;
		
		//구매 하지 않은 상태
		if ( cnt == 0 ) {
			afterState.SetActive( false );
			purchaseState.SetActive( true );
			
			// An unbought character is shown as level 1 with one step of fill, for example 0.1 if
			// the max level were 10.
			levelGageUIFilledSprite.fillAmount = (1.0f / maxLevelGage);
			levelLbl.text = "等级 1";
			
			// With cnt at 0, mWeaponLevel[0] holds the level-1 stats shown before purchase.
			curAbilityGage.SetInfo( charInfo.mWeaponLevel[cnt].mAttackPower,
									charInfo.mWeaponLevel[cnt].mAttackSpeed,
									charInfo.mWeaponLevel[cnt].mBulletCnt
					);				
					
			bool bCheck = ScriptInfo.gMissionMgr.CheckOpenMission( charType );
			missionDescLbl.text = ScriptInfo.GetMissionStringForChar( charType );
			// When CheckOpenMission returns true, the money button and money price show and the
			// mission text gets an extra line. Otherwise only the cash button and cash price show.
			if( bCheck == true ) {
				cashBuyBtnObj.SetActive( false );
				moneyBuyBtnObj.SetActive( true );		
				
				moneyBuyPriceLbl.text = ShopInfo.shopCharList[ shopItemIndex ].mWeaponPrice[cnt].mPriceMoney.ToString( "#0" );
				missionDescLbl.text += "\n达成目标";
			}
			else {
				cashBuyBtnObj.SetActive( true );
				moneyBuyBtnObj.SetActive( false );
				
				cashBuyPriceLbl.text = ShopInfo.shopCharList[ shopItemIndex ].mWeaponPrice[cnt].mPriceCash.ToString( "#0" );					
			}
			bonusAbilityDescLbl01.text = ScriptInfo.GetCharBonusAbilityToString(ShopInfo.shopCharList[ shopItemIndex ].mType, 1, 0);
			bonusAbilityDescLbl02.text = ScriptInfo.GetCharBonusAbilityToString(ShopInfo.shopCharList[ shopItemIndex ].mType, 1, 1);
		}
		else {
			afterState.SetActive( true );
			purchaseState.SetActive( false );
			
			// For example, cnt 3 with a max of 10 gives a fill of 0.3 and the text "等级 3".
			levelGageUIFilledSprite.fillAmount = curLevelGage / maxLevelGage;
			levelLbl.text = cnt.ToString("等级 #0");
			// Level n stats are at mWeaponLevel[n-1], so the current gauge uses cnt-1 and the
			// next-level gauge uses cnt.
			curAbilityGage.SetInfo( charInfo.mWeaponLevel[cnt-1].mAttackPower,
									charInfo.mWeaponLevel[cnt-1].mAttackSpeed,
									charInfo.mWeaponLevel[cnt-1].mBulletCnt
								);
			if( Define.MAX_WEAPON_LEVEL > cnt ) {
			afterAbilityGage.SetInfo( charInfo.mWeaponLevel[cnt].mAttackPower,
									charInfo.mWeaponLevel[cnt].mAttackSpeed,
									charInfo.mWeaponLevel[cnt].mBulletCnt
								);
			}
			else {
			// At max level there is no next entry, so the after gauge repeats the current stats.
			afterAbilityGage.SetInfo( charInfo.mWeaponLevel[cnt-1].mAttackPower,
									charInfo.mWeaponLevel[cnt-1].mAttackSpeed,
									charInfo.mWeaponLevel[cnt-1].mBulletCnt
								);
			}
			
			// The button is re-enabled first, so a panel last showing a maxed character is not
			// left disabled for one below max.
			levelUpBtn.enabled = true;
			if( Define.MAX_WEAPON_LEVEL <= cnt ) {
				priceLbl.text = "MAX";
				levelUpBtn.enabled = false;
			}
			else {
				// The money price is shown when it is set, even if a cash price is also set. If
				// both are zero, the label keeps its previous text.
				if( 0 != ShopInfo.shopCharList[ shopItemIndex ].mWeaponPrice[cnt].mPriceMoney )
					priceLbl.text = ShopInfo.shopCharList[ shopItemIndex ].mWeaponPrice[cnt].mPriceMoney.ToString();
				else if( 0 != ShopInfo.shopCharList[ shopItemIndex ].mWeaponPrice[cnt].mPriceCash )
					priceLbl.text = ShopInfo.shopCharList[ shopItemIndex ].mWeaponPrice[cnt].mPriceCash.ToString();
			}
			if( Define.MAX_WEAPON_LEVEL > cnt ) {
				// Bonus text is requested by 1-based level: the next level is cnt+1, held at cnt
				// once the max is reached.
				afterBonusAbilityDescLbl01.text = ScriptInfo.GetCharBonusAbilityToString( info.mType, cnt+1, 0 );
				afterBonusAbilityDescLbl02.text = ScriptInfo.GetCharBonusAbilityToString( info.mType, cnt+1, 1 );
			}
			else {
				afterBonusAbilityDescLbl01.text = ScriptInfo.GetCharBonusAbilityToString( info.mType, cnt, 0 );
				afterBonusAbilityDescLbl02.text = ScriptInfo.GetCharBonusAbilityToString( info.mType, cnt, 1 );				
			}	
			bonusAbilityDescLbl01.text = ScriptInfo.GetCharBonusAbilityToString( info.mType, info.mCnt, 0 );
			bonusAbilityDescLbl02.text = ScriptInfo.GetCharBonusAbilityToString( info.mType, info.mCnt, 1 );							
		}	
	}
}

/*
 * Detail panel for one friend entry. SetInfo selects the shop entry and friend type, and
 * UpdateInfo redraws everything from the owned count, script data and shop prices. The owned count
 * serves as the level. Message handlers for fade in, level up, add friend and bonus ability
 * changes all rerun UpdateInfo. A count of zero shows the purchase view. Otherwise the panel shows
 * the owned view with current and next stats, the level-up price and the bonus ability upgrade
 * price.
 */
using System;
using UnityEngine;
using NaGUIInfo;

[System.Serializable]
public class FriendLevelUpPanel : MonoBehaviour {
	public UISprite friendImg;
	
	public UILabel nameLbl;
	public UILabel descLbl;
	public UILabel levelLbl;
	public UIFilledSprite levelGageUIFilledSprite;
	public UILabel priceLbl;
	public FriendShopPanelAbilityCage curAbilityGage;
	public FriendShopPanelAbilityCage afterAbilityGage;
	public UILabel bonusAbilityDescLbl;
	
	public UIImageButton levelUpBtn;
	public UIImageButton moneyBtn;
	public UISprite moneyImg;
	public UILabel moneyBtnPriceLbl;
	public UIImageButton cashBtn;
	public UISprite cashImg;
	public UILabel cashBtnPriceLbl;
	
	/// <summary>
	/// Both are written only by SetInfo, which must run before UpdateInfo uses them.
	/// </summary>
	[HideInInspector]
	public int friendType;
	[HideInInspector]
	public int shopItemIndex;
	
	public GameObject afterState;
	public GameObject purchaseState;
	
	public GameObject cashBuyBtnObj;					
	public GameObject moneyBuyBtnObj;					
	public UILabel cashBuyPriceLbl;
	public UILabel moneyBuyPriceLbl;
	public UILabel missionDescLbl;
	
	public GameObject grid;

	public GameObject levelUpEffectObj;
	
	public virtual void OnFadeIn () {
		UpdateInfo();
		levelUpEffectObj.SetActive(false);
	}
	
	public virtual void OnFriendLevelUp () {
		UpdateInfo();
		levelUpEffectObj.SetActive(false);
		// Turning the effect off and then on restarts it on every level up.
		levelUpEffectObj.SetActive(true);
	}

	public virtual void OnUpdateBonusAbilityChanged () {
		UpdateInfo();
		// Lets grid children refresh. DontRequireReceiver means children without the handler are
		// ignored.
		grid.BroadcastMessage("UpdateBonusAbility", SendMessageOptions.DontRequireReceiver);
		
		// 보옵과 레벨업시 보옵능력치 바뀔 수 있음.
		InvenItemInfo tmpFriendInvenItemInfo = new InvenItemInfo();
		if(MyInfo.gFriendInventory.GetInfo(friendType, tmpFriendInvenItemInfo) == true)
		{
			// Passes the new bonus type and value into the InforMsgPanel on that object before the
			// popup opens.
			GameObject delegatePopupMsgPanel = UIControl.GetUIGameObject(14);
			delegatePopupMsgPanel.GetComponent<InforMsgPanel>().bonusAbilityType = (byte)tmpFriendInvenItemInfo.mBonusAbilityType;
			delegatePopupMsgPanel.GetComponent<InforMsgPanel>().curBonusAbilityValue = (byte)tmpFriendInvenItemInfo.mBonusAbilityValue;
			UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, ScriptInfo.GetFriendBonusAbilityToString(tmpFriendInvenItemInfo.mBonusAbilityType, tmpFriendInvenItemInfo.mBonusAbilityValue), EPopupDlgBtnType.ePBT_FriendAbilityChanged, PopupDlg.OnDefaultOk, PopupDlg.OnDefaultOk);
		}
	}

	public virtual void OnUpdateBonusAbilityLevelUp () {
		UpdateInfo();
		grid.BroadcastMessage("UpdateBonusAbility", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnAddFriend (int type) {
		UpdateInfo();
	}

	public virtual void SetInfo (int index) {
		shopItemIndex = index;
		
		ShopFriendPriceInfo tmpFriendInfo = ShopInfo.shopFriendList[index];
		friendType = tmpFriendInfo.mType;
	}
	 
	public virtual void UpdateInfo () {
		// The owned count doubles as the friend's level. Zero means not owned.
		int itemCount = MyInfo.gFriendInventory.GetItemCnt(friendType);
		ScriptFriendInfo scriptInfo = new ScriptFriendInfo();
		// Without script data, the panel logs an error and keeps its previous contents.
		if(ShopInfo.GetScriptFriendInfo(friendType, scriptInfo) == false) {
			SystemLog.AddLog("脚本错误.");
			return;
		}
		
		InvenItemInfo tmpFriendInvenItemInfo = new InvenItemInfo();
		// The result is ignored. For an unowned friend, tmpFriendInvenItemInfo keeps its defaults.
		MyInfo.gFriendInventory.GetInfo(scriptInfo.mType, tmpFriendInvenItemInfo);

		friendImg.spriteName = scriptInfo.mBigIconSpriteName;
		descLbl.text = scriptInfo.mDesc;
		nameLbl.text = scriptInfo.mName;
	
		float curLevelValue = (float)(itemCount);
		float maxLevelValue = (float)(Define.MAX_FRIEND_LEVEL);
		// An unowned friend is shown as level 1 with mLevel[0] stats and a gauge of 1 / max.
		if(0 == itemCount) {
			afterState.SetActive(false);
			purchaseState.SetActive(true);
			levelGageUIFilledSprite.fillAmount = 1.0f / maxLevelValue;
			levelLbl.text = "等级 1";
			curAbilityGage.SetInfo(scriptInfo.mLevel[itemCount].mAttackPower, scriptInfo.mLevel[itemCount].mCoolTime, ((eFriendType)(friendType)));
			
			bool missionPass = ScriptInfo.gMissionMgr.CheckOpenMission(friendType);
			missionDescLbl.text = ScriptInfo.GetMissionStringForFriend(friendType);
			// A passed mission offers the money price. Otherwise only the cash price is offered.
			if(missionPass == true) {
				cashBuyBtnObj.SetActive(false);					
				moneyBuyBtnObj.SetActive(true);					
				moneyBuyPriceLbl.text = ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemCount].mPriceMoney.ToString("#0");
				missionDescLbl.text += "\n达成目标";
			}
			else {
				cashBuyBtnObj.SetActive(true);					
				moneyBuyBtnObj.SetActive(false);					
				cashBuyPriceLbl.text = ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemCount].mPriceCash.ToString("#0");
			}
		}
		else {
			afterState.SetActive(true);
			purchaseState.SetActive(false);
			
			// A count of 3 with a max of 10 fills the gauge to 0.3.
			levelGageUIFilledSprite.fillAmount = curLevelValue / maxLevelValue;		
			levelLbl.text = itemCount.ToString("等级 #0");
			// Level n reads mLevel[n-1]. The next-level gauge reads mLevel[n], but at max level it
			// repeats the current stats.
			curAbilityGage.SetInfo(scriptInfo.mLevel[(itemCount-1)].mAttackPower, scriptInfo.mLevel[(itemCount-1)].mCoolTime, ((eFriendType)(friendType)));
			if(Define.MAX_FRIEND_LEVEL > itemCount)
				afterAbilityGage.SetInfo(scriptInfo.mLevel[itemCount].mAttackPower, scriptInfo.mLevel[itemCount].mCoolTime, ((eFriendType)(friendType)));
			else
				afterAbilityGage.SetInfo(scriptInfo.mLevel[(itemCount-1)].mAttackPower, scriptInfo.mLevel[(itemCount-1)].mCoolTime, ((eFriendType)(friendType)));
			
			levelUpBtn.enabled = true;
			// At max level the label reads MAX and the level-up button is disabled, so the price
			// lookup is skipped.
			if(Define.MAX_FRIEND_LEVEL <= itemCount) {
				priceLbl.text = "MAX";
				levelUpBtn.enabled = false;
			}
			else {
				// The money price takes precedence. If both prices are 0, priceLbl keeps its
				// previous text.
				if(ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemCount].mPriceMoney != 0)
					priceLbl.text = ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemCount].mPriceMoney.ToString();
				else if(ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemCount].mPriceCash != 0)
					priceLbl.text = ShopInfo.shopFriendList[shopItemIndex].mWeaponPrice[itemCount].mPriceCash.ToString();
										
			}
			
			// 보너스능력 INFO
			// 아직 보너스능력 없는 펫은 구매 못하게 막음.
			if(tmpFriendInvenItemInfo.mBonusAbilityType == 0) {
				// A friend with no bonus ability type cannot buy an upgrade. cashImg is left as it
				// was.
				cashBtn.enabled = false;
				cashBtnPriceLbl.text = "0";
			}				// 최대 보옵 레벨이면 패스
			else if(Define.MAX_FRIEND_BONUSABILITY_LEVEL <= tmpFriendInvenItemInfo.mBonusAbilityValue ||
				15 == tmpFriendInvenItemInfo.mBonusAbilityType) 
			{
				// Reached at the maximum bonus level, or when the bonus type is 15.
				cashBtn.enabled = false;
				cashImg.enabled = false;
				cashBtnPriceLbl.text = "MAX";
			}
			else {
				cashBtn.enabled = true;
				cashImg.enabled = true;
				// The cost scales with the current bonus value: unit price × value, so a value of
				// 3 costs three units.
				cashBtnPriceLbl.text = (Define.PRICE_FRIEND_BONUSABILITY_UP_CASH * tmpFriendInvenItemInfo.mBonusAbilityValue).ToString("#0");
			}
			
			moneyBtnPriceLbl.text = Define.PRICE_FRIEND_BONUSABILITY_UP_MONEY.ToString("#0");
			
			bonusAbilityDescLbl.text = ScriptInfo.GetFriendBonusAbilityToString(tmpFriendInvenItemInfo.mBonusAbilityType, tmpFriendInvenItemInfo.mBonusAbilityValue);
		}
	}

}

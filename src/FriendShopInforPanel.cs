/*
 * Fills the friend shop info area for one shop index: name, description, next price, large icon,
 * buy or upgrade button, tendency icon and ability gauges. The owned count serves as the friend's
 * level. It picks the price tier and the FriendInfoTable level rows that feed the gauge values.
 * UpdateInfo repeats this for the stored selection, and item buttons read selectedShopItemIndex
 * every frame to draw their highlight.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FriendShopInforPanel : MonoBehaviour
{
	public GameObject buyBtnObj;
	public GameObject upgradeBtnObj;
    [HideInInspector]
    public int selectedShopItemIndex;
	public FriendShopPanelAbilityCage abilityGage;
	public UISprite tendencyImg;
	public GameObject equipArrowObj01;
	public GameObject equipArrowObj02;
		
	public virtual void Awake()
	{
		selectedShopItemIndex = 0;
	}

	public virtual void UpdateInfo()
	{
		SetItemInfo(selectedShopItemIndex);
	}

	public virtual void SetItemInfo(int shopItemIndex)
    {
		ScriptFriendInfo scriptInfo = new ScriptFriendInfo();
		int type = ShopInfo.shopFriendList[shopItemIndex].mType;
        if( ShopInfo.GetScriptFriendInfo(type, scriptInfo) == false )
        {
           SystemLog.AddLog("脚本错误.");
           return;
        }

        selectedShopItemIndex = shopItemIndex;

        // cnt is 0 when not owned and otherwise serves as the level. It indexes mWeaponPrice for
        // the next tier's price.
        int cnt = MyInfo.gFriendInventory.GetItemCnt(type);

		// Each widget is found by its full scene path, and a missing one is skipped without
		// affecting the others.
		GameObject obj = GameObject.Find("FriendShopPanel/InforPanel/NameLbl");
		UILabel nameLbl;
		if(null != obj)
		{
        	nameLbl = (UILabel)obj.GetComponent(typeof(UILabel));
			nameLbl.text = scriptInfo.mName;
		}
		
		obj = GameObject.Find("FriendShopPanel/InforPanel/DescLbl");
		UILabel descLbl;
		if(null != obj)
		{
 	 	  	descLbl = (UILabel)obj.GetComponent(typeof(UILabel));    
			descLbl.text = scriptInfo.mDesc;
		}
		   
		obj = GameObject.Find("FriendShopPanel/InforPanel/PriceLbl/Icon");
		UISprite priceIconSprite;
		if(null != obj)
		{
        	priceIconSprite = (UISprite)obj.GetComponent(typeof(UISprite));
		    // At max level, the icon is hidden and the label shows the max-level text. Otherwise
		    // money wins when both prices are nonzero. If both are zero, no branch runs, and the
		    // icon and label keep what the previous selection set.
		    if(Define.MAX_FRIEND_LEVEL <= cnt) priceIconSprite.enabled = false;
			else if(ShopInfo.shopFriendList[selectedShopItemIndex].mWeaponPrice[cnt].mPriceMoney != 0)
			{
	            priceIconSprite.spriteName = "MoneyImg";
				priceIconSprite.MakePixelPerfect();
				priceIconSprite.enabled = true;
			}
			else if(ShopInfo.shopFriendList[selectedShopItemIndex].mWeaponPrice[cnt].mPriceCash != 0)
	        {
	            priceIconSprite.spriteName = "CashImg";
				priceIconSprite.enabled = true;
	        }
		}
		
		obj = GameObject.Find("FriendShopPanel/InforPanel/PriceLbl/ValueLbl");
		UILabel priceValueLbl;
	    if(null != obj)
		{
        	priceValueLbl = (UILabel)obj.GetComponent(typeof(UILabel));
			if(Define.MAX_FRIEND_LEVEL <= cnt) priceValueLbl.text = "最高等级";
			else if(ShopInfo.shopFriendList[selectedShopItemIndex].mWeaponPrice[cnt].mPriceMoney != 0)
			{
	            priceValueLbl.text = ShopInfo.shopFriendList[selectedShopItemIndex].mWeaponPrice[cnt].mPriceMoney.ToString();
			}
			else if(ShopInfo.shopFriendList[selectedShopItemIndex].mWeaponPrice[cnt].mPriceCash != 0)
	        {
	            priceValueLbl.text = ShopInfo.shopFriendList[selectedShopItemIndex].mWeaponPrice[cnt].mPriceCash.ToString();
	        }
		}
		
		obj = GameObject.Find("FriendShopPanel/InforPanel/InforImg");
		UISprite infoImg;
		if(null != obj)
		{
			infoImg = (UISprite)obj.GetComponent(typeof(UISprite));
			infoImg.spriteName = scriptInfo.mBigIconSpriteName;
			infoImg.MakePixelPerfect();
		}

		// Unowned friends show only the buy button; owned ones show only the upgrade button.
		if(0 == cnt)
        {
            buyBtnObj.SetActive(true);
            upgradeBtnObj.SetActive(false);
        }
        else
        {
            buyBtnObj.SetActive(false);
            upgradeBtnObj.SetActive(true);
        }
		
		// When the type is not found in FriendInfoTable, the defaults Rush and row 0 are kept, so
		// gauges read the first table entry.
		eFriendActionType actionType = eFriendActionType.Rush;
		int FriendTableIndex = 0;
		for(int i=0; i<GameSceneInfo.FriendInfoTable.Length; i++)
		{
			if(type == GameSceneInfo.FriendInfoTable[i].type)
			{
				actionType = GameSceneInfo.FriendInfoTable[i].actionType;
				FriendTableIndex = i;
				break;
			}
		}
		
		switch(actionType)
		{
			case eFriendActionType.Rush:
					tendencyImg.spriteName = "ShopFriendTypeIcon01";
				break;
			case eFriendActionType.Shot:
					tendencyImg.spriteName = "ShopFriendTypeIcon02";
				break;
			case eFriendActionType.Def:
					tendencyImg.spriteName = "ShopFriendTypeIcon03";
				break;
			case eFriendActionType.Sub:
					tendencyImg.spriteName = "ShopFriendTypeIcon04";
				break;
		}
		
		// cntBefore is the row for the current level: cnt 0 gives 0 and cnt 3 gives 2. A cnt above
		// MAX_FRIEND_LEVEL leaves it at 0. cntAfter is the last level row, for example 4 when
		// levelCount is 5.
		int cntBefore = 0;
		if(0 == cnt) cntBefore = cnt;
		else if(cnt <= Define.MAX_FRIEND_LEVEL) cntBefore = cnt-1;
		int cntAfter = GameSceneInfo.FriendInfoTable[FriendTableIndex].levelCount-1;
		
		// SetFriendType relabels the gauges before the values are set, and the closing UpdateInfo
		// relabels them again.
		abilityGage.SetFriendType(type);
		// Each stat is passed only when the current level row has that key. Its second argument
		// comes from the last row, except cool_time, which takes row 0. The gauge setters do not
		// use that second argument.
		if(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable.ContainsKey("cool_time"))
			abilityGage.SetCoolTime(Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable["cool_time"]),
				Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[0].paramTable["cool_time"]));
		
		if(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable.ContainsKey("rush_count"))
			abilityGage.SetRushCnt(Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable["rush_count"]),
				Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntAfter].paramTable["rush_count"]));
		
		if(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable.ContainsKey("rush_damage"))
			abilityGage.SetRushDamage(Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable["rush_damage"]),
				Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntAfter].paramTable["rush_damage"]));
		
		if(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable.ContainsKey("shot_damage"))
			abilityGage.SetShotDamage(Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable["shot_damage"]),
				Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntAfter].paramTable["shot_damage"]));
		
		if(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable.ContainsKey("shot_delay"))
			abilityGage.SetShotDelay(Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable["shot_delay"]),
				Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntAfter].paramTable["shot_delay"]));
		
		// magic_delay goes through SetShotDelay too, so it overwrites any shot_delay value when a
		// row has both keys.
		if(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable.ContainsKey("magic_delay"))
			abilityGage.SetShotDelay(Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntBefore].paramTable["magic_delay"]),
				Convert.ToSingle(GameSceneInfo.FriendInfoTable[FriendTableIndex].friendLevel[cntAfter].paramTable["magic_delay"]));
		
		abilityGage.UpdateInfo();
	}
}

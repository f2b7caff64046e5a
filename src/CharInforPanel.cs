/*
 * Fills the character info panel for one shop entry: name, description, the next level's price and
 * currency icon, the big icon, the buy or upgrade label and the ability gauge. Scene objects are
 * found by fixed paths under CharShopPanel/InforPanel, and each one is skipped if absent. The
 * owned count from the character inventory acts as the level and selects both the price row and
 * the weapon level row. UpdateInfo redraws the last entry that was shown.
 */
using UnityEngine;

[System.Serializable]
public class CharInforPanel : MonoBehaviour
{
    public UILabel buyBtnNameLbl;
    /// <summary>
    /// Last index shown by SetItemInfo; Awake starts it at 0.
    /// </summary>
    public int selectedShopItemIndex;
    public CharShopPanelAbilityCage abilityGage;

    public void Awake()
    {
        selectedShopItemIndex = 0;
    }

    public void UpdateInfo()
    {
        SetItemInfo(selectedShopItemIndex);
    }

    public void SetItemInfo(int shopItemIndex)
    {
        ScriptCharInfo scriptCharInfo = new ScriptCharInfo();
        int type = ShopInfo.shopCharList[shopItemIndex].mType;

        // When script data for the type is missing, the panel is left as it was and
        // selectedShopItemIndex keeps its old value.
        if (false == ShopInfo.GetScriptCharInfo(type, scriptCharInfo))
            return;

        selectedShopItemIndex = shopItemIndex;

        // The owned count acts as the level: 0 means not bought, and at MAX_WEAPON_LEVEL or above
        // no price is shown.
        int itemlevel = MyInfo.gCharInventory.GetItemCnt(type);

        GameObject ogj;

        ogj = GameObject.Find("CharShopPanel/InforPanel/NameLbl");
        if (null != ogj)
        {
            UILabel label = (UILabel)ogj.GetComponent(typeof(UILabel));
            label.text = scriptCharInfo.mName;
        }

        ogj = GameObject.Find("CharShopPanel/InforPanel/DescLbl");
        if (null != ogj)
        {
            UILabel label = (UILabel)ogj.GetComponent(typeof(UILabel));
            label.text = scriptCharInfo.mDesc;
        }
        ogj = GameObject.Find("CharShopPanel/InforPanel/PriceLbl/Icon");
        if (null != ogj)
        {
            UISprite sprite = (UISprite)ogj.GetComponent(typeof(UISprite));
            // The next price is mWeaponPrice[itemlevel]. Money is preferred when non-zero, then
            // cash. When both are zero, neither branch runs and the icon keeps its previous state.
            if (Define.MAX_WEAPON_LEVEL <= itemlevel)
            {
                sprite.enabled = false;
            }
            else if (ShopInfo.shopCharList[selectedShopItemIndex].mWeaponPrice[itemlevel].mPriceMoney != 0)
            {
                sprite.spriteName = "MoneyImg";
                sprite.MakePixelPerfect();
                sprite.enabled = true;
            }
            else if (ShopInfo.shopCharList[selectedShopItemIndex].mWeaponPrice[itemlevel].mPriceCash != 0)
            {
                sprite.spriteName = "CashImg";
                sprite.MakePixelPerfect();
                sprite.enabled = true;
            }
        }

        ogj = GameObject.Find("CharShopPanel/InforPanel/PriceLbl/ValueLbl");
        if (null != ogj)
        {
            UILabel label = (UILabel)ogj.GetComponent(typeof(UILabel));
            // At the cap, the value label shows the max-level text instead of a price. With both
            // prices zero, the label keeps its old text.
            if (Define.MAX_WEAPON_LEVEL <= itemlevel)
            {
                label.text = "最高等级";
            }
            else if (ShopInfo.shopCharList[selectedShopItemIndex].mWeaponPrice[itemlevel].mPriceMoney != 0)
            {
                label.text = ShopInfo.shopCharList[selectedShopItemIndex].mWeaponPrice[itemlevel].mPriceMoney.ToString();
            }
            else if (ShopInfo.shopCharList[selectedShopItemIndex].mWeaponPrice[itemlevel].mPriceCash != 0)
            {
                label.text = ShopInfo.shopCharList[selectedShopItemIndex].mWeaponPrice[itemlevel].mPriceCash.ToString();
            }
        }

        ogj = GameObject.Find("CharShopPanel/InforPanel/InforImg");
        if (null != ogj)
        {
            UISprite sprite = (UISprite)ogj.GetComponent(typeof(UISprite));
            sprite.spriteName = scriptCharInfo.mBigIconSpriteName;
            sprite.MakePixelPerfect();
        }

        // Any owned count gives the upgrade label, and zero gives the buy label.
        if (0 < itemlevel)
            buyBtnNameLbl.text = "升级";
        else
            buyBtnNameLbl.text = "购买";
		// Level 0 shows stats row 0, the stats gained by buying. Level n shows row n-1, the
		// current level; e.g. level 3 shows mWeaponLevel[2]. Above MAX_WEAPON_LEVEL the gauge is
		// left unchanged.
		if(itemlevel == 0)
	        abilityGage.SetInfo(scriptCharInfo.mWeaponLevel[itemlevel].mAttackPower, scriptCharInfo.mWeaponLevel[itemlevel].mAttackSpeed, scriptCharInfo.mWeaponLevel[itemlevel].mBulletCnt);
        else if(itemlevel <= Define.MAX_WEAPON_LEVEL)
	        abilityGage.SetInfo(scriptCharInfo.mWeaponLevel[itemlevel - 1].mAttackPower, scriptCharInfo.mWeaponLevel[itemlevel - 1].mAttackSpeed, scriptCharInfo.mWeaponLevel[itemlevel - 1].mBulletCnt);


    }
}

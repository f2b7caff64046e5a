/*
 * Top of the character shop. On fade-in it redraws every child CharItemBtn and selects the one
 * whose type is equipped. It handles the OnCharLevelUp and OnAddChar events by redrawing, playing
 * a sound and updating bonuses. After a purchase, the character is equipped, saved to PlayerPrefs
 * and, online, reported with an equip packet.
 */
using Boo.Lang;
using UnityEngine;
using System;

[System.Serializable]
public class CharShopPanel : MonoBehaviour
{
    public AudioClip audioClip;

	/// <summary>
	/// Optional callback assigned by other code and called with the bought type in OnAddChar.
	/// </summary>
	[HideInInspector] public Action<int> fpPurchaseAfterEquip;
	
    public void OnFadeIn()
    {
        UpdateInfo();
        int equipedType = MyInfo.gCharInventory.GetEquipedItem();
        CharItemBtn[] charItemBtns = gameObject.GetComponentsInChildren<CharItemBtn>();
        // Only the first matching entry receives Select. Select equips it, which returns early
        // since it is already equipped, and saves the type.
        for (int i = 0; i < charItemBtns.Length; i++)
        {
            if (equipedType == ShopInfo.shopCharList[charItemBtns[i].shopItemIndex].mType)
            {
                charItemBtns[i].gameObject.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
                break;
            }
        }
    }

    public void OpenPanel()
    {
        UIControl.OpenUIScene(EUIState.eUIS_CharShop);
    }

    public void OnCharLevelUp()
    {
        SystemLog.AddLog("武器升级了。.");
        UpdateInfo();

        NGUITools.PlaySound(audioClip);
        BonusManager.UpdateBonusInfo();
    }

	/// <summary>
	/// The after-purchase callback fires once and is then cleared; the bought character is equipped.
	/// </summary>
	public void OnAddChar(int type)
	{
		if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator( null, fpPurchaseAfterEquip))
		{			
			fpPurchaseAfterEquip.Call(new object[]{type});

			fpPurchaseAfterEquip = null;
		}
		
		UpdateInfo();

        NGUITools.PlaySound(audioClip);
        BonusManager.UpdateBonusInfo();
		Debug.LogError("TQR Char Equip Here! Index:" + type);
        EquipChar(type);
	}
	
    /// <summary>
    /// Same steps as CharItemBtn.EquipChar, plus saving the type under EquipedCharType.
    /// PacketProcess is looked up on each call.
    /// </summary>
    public void EquipChar(int type)
    {
        if (MyInfo.gCharInventory.GetEquipItem(type))
            return;

        if (MyInfo.gCharInventory.EquipItem(type))
        {
            PlayerPrefs.SetInt("EquipedCharType", type);
            ScriptCharInfo charInfo = new ScriptCharInfo();
            if (ShopInfo.GetScriptCharInfo(type, charInfo))
                SystemLog.AddLog(charInfo.mMsg);
            else
                SystemLog.AddLog("脚本错误.");

            PacketProcess packetProcess = null;
            packetProcess = (PacketProcess)FindObjectOfType(typeof(PacketProcess));

            if (MyInfo.gUseNetwork)
                packetProcess.send_CS_R_EQUIP_ITEM(type, 1);
        }
    }

    public void UpdateInfo()
    {
        // Redraws every active CharItemBtn under this panel.
        CharItemBtn[] charItemBtns = gameObject.GetComponentsInChildren<CharItemBtn>();
        for (int i = 0; i < charItemBtns.Length; i++)
        {
            charItemBtns[i].SetItemInfo();
        }
    }

}

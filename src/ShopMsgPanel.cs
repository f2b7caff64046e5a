/*
 * In-game shop prompt whose text, icon and purchase depend on stateType and on
 * HUDControl.shopProp, which is copied into brothOrChange each frame and on click. Update
 * refreshes the label and sprite for the two item kinds, and OnClick routes yes or no by btnType.
 * A yes for eHSM_BOC charges cash or money times count, hides the panel and messages the
 * GameManager. A yes for eHSM_MOS only sends SetCount upwards and a BuyCoin event to a Talkingdata
 * object if one exists.
 */
using UnityEngine;

[System.Serializable]
public class ShopMsgPanel : MonoBehaviour
{
    public EHudQuitPanelBtnType btnType = EHudQuitPanelBtnType.eHQB_None;
    public EHudShopMsgItem stateType = EHudShopMsgItem.eHSM_None;
    public GameObject targetPanelObj;
    public GameObject targetPanelObj2;

    public bool brothOrChange;
    public HUDControl HUDcontrol;
    public UILabel label;
    public UISprite UIsprite;

    /// <summary>
    /// Number of units bought. Prices are multiplied by it, and 1 versus more selects the
    /// transaction and BuyCoin codes.
    /// </summary>
    public int count = 1;

    public void Update()
    {
        // Read every frame, so the shown text and icon follow shopProp as it changes.
        brothOrChange = HUDcontrol.shopProp;
        switch (stateType)
        {
            case EHudShopMsgItem.eHSM_BOC:
                if (brothOrChange)
                {
                    label.text = "复活当前爱丽丝!";
                    UIsprite.spriteName = "ItemBtnImg08_Normal";
                }
                else
                {
                    label.text = "让其他小伙伴登场！";
                    UIsprite.spriteName = "ItemBtnImg07_Normal";
                }
                break;
            case EHudShopMsgItem.eHSM_MOS:
                if (brothOrChange)
                {
                    label.text = "清除所有敌人、障碍!";
                    UIsprite.spriteName = "ItemBtnImg01_Normal";
                }
                else
                {
                    label.text = "获得顶级武器使用时间！";
                    UIsprite.spriteName = "ItemBtnImg02_Normal";
                }
                break;
        }
    }

    public void OnClick()
    {
        // Read again on click, since OnClickYes branches on it.
        brothOrChange = HUDcontrol.shopProp;
        switch (btnType)
        {
            case EHudQuitPanelBtnType.eHQB_Yes:
                OnClickYes();
                break;
            case EHudQuitPanelBtnType.eHQB_No:
                OnClickNo();
                break;
        }
    }

    public void OnClickYes()
    {
        switch (stateType)
        {
            case EHudShopMsgItem.eHSM_BOC:
                BuyBrothOrChange();
                break;
            case EHudShopMsgItem.eHSM_MOS:
                BuyMetorOrSolt();
                break;
        }
    }
    public void OnClickNo()
    {
        // The target panel is hidden for either type. BOC then shows targetPanelObj2, while MOS
        // sends Pause to the object tagged GameManager.
        targetPanelObj.SetActive(false);

        switch (stateType)
        {
            case EHudShopMsgItem.eHSM_BOC:
                targetPanelObj2.SetActive(true);
                break;
            case EHudShopMsgItem.eHSM_MOS:
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");
                break;
        }
    }


    public void SetStateType(EHudShopMsgItem type)
    {
        stateType = type;
        Debug.Log(stateType);
    }

    public void BuyBrothOrChange()
    {
        if (brothOrChange)
        {
            // The cash price is shopItemList[16] times count; e.g. a price of 10 with count 2
            // needs 20 cash. When short, the rank scene and the cash link open, and nothing is
            // charged.
            if (MyInfo.gUserInfo.GetCash() < ShopInfo.shopItemList[16].mPriceCash * count)
            {
                UIControl.OpenUIScene(EUIState.eUIS_Rank);
                UIControl.OnLinkCash();
            }
            else
            {
                // The panel is hidden and cash taken before the GameManager receives Pause and
                // then AddToken with count.
                targetPanelObj.SetActive(false);
                MyInfo.gUserInfo.SubtractCash(ShopInfo.shopItemList[16].mPriceCash * count);
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("AddToken", count);

                // Transaction code 7 for a single unit, 8 for more.
                if (count == 1)
                    TransactionInfo.AddTransactionInfo(7);
                else
                    TransactionInfo.AddTransactionInfo(8);
            }
        }
        else
        {
            // The money branch mirrors the cash one, using shopItemList[17], AddChang, and codes 5
            // and 6.
            if (MyInfo.gUserInfo.GetMoney() < ShopInfo.shopItemList[17].mPriceMoney * count)
            {
                UIControl.OpenUIScene(EUIState.eUIS_Rank);
                UIControl.OnLinkMoney();
            }
            else
            {
                targetPanelObj.SetActive(false);
                MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopItemList[17].mPriceMoney * count);
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("AddChang", count);

                if (count == 1)
                    TransactionInfo.AddTransactionInfo(5);
                else
                    TransactionInfo.AddTransactionInfo(6);
            }
        }
    }

    /// <summary>
    /// No balance is checked or charged here. The count goes upward as SetCount, and the code
    /// reported to Talkingdata is 8 or 9 when brothOrChange is true and 10 or 11 when false, chosen
    /// by count.
    /// </summary>
    public void BuyMetorOrSolt()
    {
        GameObject obj;

        if (brothOrChange)
        {
            gameObject.SendMessageUpwards("SetCount", count, SendMessageOptions.DontRequireReceiver);
            obj = GameObject.Find("Talkingdata");
            if (obj != null)
            {
                if (count == 1)
                    obj.SendMessage("BuyCoin", 8, SendMessageOptions.DontRequireReceiver);
                else
                    obj.SendMessage("BuyCoin", 9, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            gameObject.SendMessageUpwards("SetCount", count, SendMessageOptions.DontRequireReceiver);
            obj = GameObject.Find("Talkingdata");
            if (obj != null)
            {
                if (count == 1)
                    obj.SendMessage("BuyCoin", 10, SendMessageOptions.DontRequireReceiver);
                else
                    obj.SendMessage("BuyCoin", 11, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

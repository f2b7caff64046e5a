/*
 * Drives a general popup. SetMsg fills the message label, SetBtnType shows, hides and captions the
 * yes, no and ok buttons for a chosen layout, and the On handlers run the stored callbacks and
 * then close the popup. Two layouts rebuild the message from bonusAbilityType and
 * curBonusAbilityValue, so those fields must be set before SetBtnType is called, and that text
 * replaces whatever SetMsg wrote earlier. Callbacks are Boo ICallable objects called with an empty
 * argument array. Several methods reuse nameLbl as a scratch reference, so it holds whichever
 * label was touched last.
 */
using Boo.Lang;
using UnityEngine;

public class InforMsgPanel : MonoBehaviour
{
    public GameObject inforMsgObj;
    public GameObject yesBtnObj;
    public GameObject noBtnObj;
    public GameObject okBtnObj;
    [HideInInspector] public string inforMsg;
    [HideInInspector] public EPopupDlgBtnType btnType = EPopupDlgBtnType.ePBT_None;
    [HideInInspector] public ICallable yesFunction;
    [HideInInspector] public ICallable noFunction;
    [HideInInspector] public UILabel nameLbl;
    [HideInInspector] public BoxCollider boxCollider;
    [HideInInspector] public UISprite img;
    public int bonusAbilityType;
    public int curBonusAbilityValue;

    public virtual void OnYes()
    {
        // The callback, if set, runs first, and the popup closes whether or not one is set.
        if (null != yesFunction)
            yesFunction.Call(new object[0]);
        UIControl.ClosePopupPanel(EUIPanel.eUIP_InforMsg);
    }

    public virtual void OnNo()
    {
        if (null != noFunction)
            noFunction.Call(new object[0]);
        UIControl.ClosePopupPanel(EUIPanel.eUIP_InforMsg);
    }

    /// <summary>
    /// OnOk reuses yesFunction, so the ok layouts depend on the callback given to SetYesFunction.
    /// </summary>
    public virtual void OnOk()
    {
        if (null != yesFunction)
            yesFunction.Call(new object[0]);
        UIControl.ClosePopupPanel(EUIPanel.eUIP_InforMsg);
    }

    public virtual void SetMsg(string msg)
    {
        inforMsg = msg;
        // Without a message object the text is still kept in inforMsg, but nothing is shown.
        if (null == inforMsgObj)
            return;
        nameLbl = (UILabel) inforMsgObj.GetComponent(typeof (UILabel));
        nameLbl.text = inforMsg;
    }

    public virtual void SetBtnType(EPopupDlgBtnType type)
    {
        btnType = type;
        // A value not listed here changes only btnType and leaves the buttons as they were.
        switch (type)
        {
            case EPopupDlgBtnType.ePBT_None:
                SetEnabledBtnObj(yesBtnObj, false);
                SetEnabledBtnObj(noBtnObj, false);
                SetEnabledBtnObj(okBtnObj, false);
                break;
            case EPopupDlgBtnType.ePBT_YesNo:
                SetEnabledBtnObj(yesBtnObj, true);
                SetTextBtnObj(yesBtnObj, "是的");
                SetEnabledBtnObj(noBtnObj, true);
                SetTextBtnObj(noBtnObj, "不是");
                SetEnabledBtnObj(okBtnObj, false);
                break;
            case EPopupDlgBtnType.ePBT_Ok:
                SetEnabledBtnObj(yesBtnObj, false);
                SetEnabledBtnObj(noBtnObj, false);
                SetEnabledBtnObj(okBtnObj, true);
                SetTextBtnObj(okBtnObj, "确认");
                break;
            case EPopupDlgBtnType.ePBT_LinkYesNo:
                SetEnabledBtnObj(yesBtnObj, true);
                SetTextBtnObj(yesBtnObj, "移动");
                SetEnabledBtnObj(noBtnObj, true);
                SetTextBtnObj(noBtnObj, "取消");
                SetEnabledBtnObj(okBtnObj, false);
                break;
            case EPopupDlgBtnType.ePBT_FriendAbilityChanged:
                SetEnabledBtnObj(yesBtnObj, false);
                SetEnabledBtnObj(noBtnObj, false);
                SetEnabledBtnObj(okBtnObj, true);
                SetTextBtnObj(okBtnObj, "确认");
                // This runs after the buttons are set up and overwrites the message label with the
                // changed-ability text.
                SetFriendAbilityChangedForm();
                break;
            case EPopupDlgBtnType.ePBT_FriendAbilityLevelUp:
                SetEnabledBtnObj(yesBtnObj, true);
                SetTextBtnObj(yesBtnObj, "是的");
                SetEnabledBtnObj(noBtnObj, true);
                SetTextBtnObj(noBtnObj, "不是");
                SetEnabledBtnObj(okBtnObj, false);
                // This overwrites the message label with the current and next ability values, so
                // any SetMsg text is lost.
                SetFriendAbilityLevelUpForm();
                break;
        }
    }

    public virtual void SetEnabledBtnObj(GameObject gameObj, bool enabled)
    {
        // Null button slots are skipped, so a popup prefab may leave out any of the three buttons.
        if (null == gameObj)
            return;
        gameObj.SetActive(enabled);
    }

    public virtual void SetTextBtnObj(GameObject gameObj, string msg)
    {
        if (null == gameObj)
            return;
        // The caption label is looked up among the button's children, not on the button itself.
        nameLbl = (UILabel) gameObj.GetComponentInChildren(typeof (UILabel));
        nameLbl.text = msg;
    }

    public virtual void SetYesFunction(ICallable fp)
    {
        yesFunction = fp;
    }

    public virtual void SetNoFunction(ICallable fp)
    {
        noFunction = fp;
    }

    public virtual void SetFriendAbilityChangedForm()
    {
        // Precondition: inforMsgObj must be assigned, because this method reads it without a null
        // check.
        string friendBonusAbilityToString = ScriptInfo.GetFriendBonusAbilityToString(bonusAbilityType, curBonusAbilityValue);
        nameLbl = inforMsgObj.GetComponent<UILabel>();
        // The doubled backslash puts the two characters backslash and n into the string, not a
        // newline character.
        nameLbl.text = "奖励能力值 \\n[" + friendBonusAbilityToString + "]\\n更新.";
    }

    public virtual void SetFriendAbilityLevelUpForm()
    {
        string friendBonusAbilityToString1 = ScriptInfo.GetFriendBonusAbilityToString(bonusAbilityType, curBonusAbilityValue);
        // The next level's text comes from formatting curBonusAbilityValue + 1 with the same
        // ability type. For example, a current value of 3 shows the strings for 3 and 4.
        string friendBonusAbilityToString2 = ScriptInfo.GetFriendBonusAbilityToString(bonusAbilityType, curBonusAbilityValue + 1);
        nameLbl = inforMsgObj.GetComponent<UILabel>();
        nameLbl.text = "奖励能力值 \\n[" + friendBonusAbilityToString1 + "]在 \\n[" + friendBonusAbilityToString2 + "]\\可以提升。要这样做吗？?";
    }
} // class InforMsgPanel

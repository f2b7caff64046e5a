/*
 * Forwards a button click to the popup object in parentGameObj through SendMessage: ok goes to
 * OnOk, yes goes to OnYes, and any other btnType value goes to OnNo. DontRequireReceiver stops a
 * missing handler from causing an error, and with no parent set nothing happens. During the
 * tutorial, an ok click also moves the tutorial to its ability-confirm step after OnOk has run.
 */
using UnityEngine;

public class InforMsgPanelBtn : MonoBehaviour
{
    public EPopupDlgBtnValue btnType = EPopupDlgBtnValue.ePBV_Yes;
    public GameObject parentGameObj;
    public GameObject tutorial;

    public virtual void OnClick()
    {
        if (null != parentGameObj)
            if (EPopupDlgBtnValue.ePBV_Ok == btnType)
            {
                parentGameObj.SendMessage("OnOk", SendMessageOptions.DontRequireReceiver);
                if (tutorial != null && LogMsgPanel.IsTeaching)
                    tutorial.SendMessage("GotoTutorial", (object) GameDefine.eTutorialStep.Ability_Confirm);
            }
            else if (EPopupDlgBtnValue.ePBV_Yes == btnType)
                parentGameObj.SendMessage("OnYes", SendMessageOptions.DontRequireReceiver);
            else
                parentGameObj.SendMessage("OnNo", SendMessageOptions.DontRequireReceiver);
    }
} // class InforMsgPanelBtn

/*
 * A parent panel that relays fade, message, deletion and invite-count events to each child panel
 * through SendMessage, ignoring children without the handler. It also opens the transaction scene
 * on a chosen tab through OpenPanelParam.
 */
using UnityEngine;

[System.Serializable]
public class TransactionInfoPanel : MonoBehaviour
{
    /// <summary>
    /// The current tab: 0 selects the message button and any other value selects the invite-friend
    /// button in OpenPanelParam.
    /// </summary>
    public int displayPanelIndex;
    
    public GameObject msgBtnObj;
    public GameObject inviteFriendBtnObj;

    public GameObject[] childPanel;
    
    virtual public void Start()
    {
        // Start resets the tab to 0, so an inspector value or a SetDisplayPanelIndex call made
        // before Start is overwritten.
        displayPanelIndex = 0;
    }

    virtual public void OnFadeIn()
    {
        for(int i=0; i < childPanel.Length; ++i)
        {
            childPanel[i].SendMessage("OnFadeIn",SendMessageOptions.DontRequireReceiver);
        }
    }

    virtual public void OnFadeOut()
    {
        for(int i=0; i < childPanel.Length; ++i)
        {
            childPanel[i].SendMessage("OnFadeOut",SendMessageOptions.DontRequireReceiver);
        }
    }

    virtual public void SetDisplayPanelIndex(int index)
    {
        displayPanelIndex = index;
    }

    virtual public void OpenPanelParam(int index)
    {
        // A tab button is sent Select only when the index changes. For example, OpenPanelParam(1)
        // while on 0 selects the invite-friend button, and OpenPanelParam(0) while on 0 selects
        // nothing. The scene opens in both cases.
        if(displayPanelIndex != index)
        {
            displayPanelIndex = index;

            if(0 == displayPanelIndex)
                msgBtnObj.SendMessage("Select",SendMessageOptions.DontRequireReceiver);
            else
                inviteFriendBtnObj.SendMessage("Select",SendMessageOptions.DontRequireReceiver);           
        }
        UIControl.OpenUIScene(EUIState.eUIS_tranDepoPanel);
    }

    /// <summary>
    /// The ID arguments of this method and of OnDeleteMsgInfo are passed unchanged to each child.
    /// </summary>
    virtual public void OnSendMessageForFriendFailed(long platformUserID)
    {
        for(int i=0; i < childPanel.Length; ++i)
        {
            childPanel[i].SendMessage("OnSendMessageForFriendFailed",platformUserID,SendMessageOptions.DontRequireReceiver);
        }
    }

    virtual public void OnUpdateMsgInfo()
    {
        for(int i=0; i < childPanel.Length; ++i)
        {
            childPanel[i].SendMessage("OnUpdateMsgInfo",SendMessageOptions.DontRequireReceiver);
        }
    }

    virtual public void OnDeleteMsgInfo(long msgID)
    {
        for(int i=0; i < childPanel.Length; ++i)
        {
            childPanel[i].SendMessage("OnDeleteMsgInfo",msgID,SendMessageOptions.DontRequireReceiver);
        }
    }

    virtual public void OnDeleteAllMsgInfo()
    {
        for(int i=0; i < childPanel.Length; ++i)
        {
            childPanel[i].SendMessage("OnDeleteAllMsgInfo",SendMessageOptions.DontRequireReceiver);
        }
    }

    virtual public void OnUpdateInviteFriendCnt()
    {
        for(int i=0; i < childPanel.Length; ++i)
        {
            childPanel[i].SendMessage("OnUpdateInviteFriendCnt",SendMessageOptions.DontRequireReceiver);
        }
    }

   virtual public void Main() { }

}

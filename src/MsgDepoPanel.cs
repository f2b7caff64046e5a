/*
 * Parent of the message storage view: it passes fade, message-list and invite-count events on to
 * every child panel, and tracks which tab is shown. Index 0 is the message tab and any other value
 * is the invite tab, as the two tab buttons report.
 */
using UnityEngine;

public class MsgDepoPanel : MonoBehaviour {

	public int displayPanelIndex;
	
	public GameObject msgBtnObj;
	public GameObject inviteFriendBtnObj;
	
	public GameObject[] childPanel;
	
	void Start()
	{
		displayPanelIndex=0;
	}

	void OnFadeIn()
	{
		// Each relay passes its argument unchanged, and children without a matching handler are
		// ignored.
		for(int i=0;i<childPanel.Length;i++)
		{
			childPanel[i].SendMessage("OnFadeIn",SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnFadeOut()
	{
		for(int i=0;i<childPanel.Length;i++)
		{
			childPanel[i].SendMessage("OnFadeOut",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void SetDisplayPanelIndex(int index) {displayPanelIndex=index;}
	
	/// <summary>
	/// When the requested tab differs, the matching button's Select runs its click path, which
	/// fades the panels and sets this index again. The scene opens in either case.
	/// </summary>
	void OpenPanelParam(int index)
	{
		if(displayPanelIndex!=index)
		{
			displayPanelIndex=index;
			if(displayPanelIndex==0)
				msgBtnObj.SendMessage("Select",SendMessageOptions.DontRequireReceiver);
			else
				inviteFriendBtnObj.SendMessage("Select",SendMessageOptions.DontRequireReceiver);
		}
		
		UIControl.OpenUIScene(EUIState.eUIS_MsgDepo);
	}
	
	void OnSendMessageForFriendFailed(long platformUserID)
	{
		for(int i=0;i<childPanel.Length;i++)
		{
			childPanel[i].SendMessage("OnSendMessageForFriendFailed",platformUserID,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnUpdateMsgInfo()
	{
		for(int i=0;i<childPanel.Length;i++)
		{
			childPanel[i].SendMessage("OnUpdateMsgInfo",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnDeleteMsgInfo(long msgID)
	{
		for(int i=0;i<childPanel.Length;i++)
		{
			childPanel[i].SendMessage("OnDeleteMsgInfo",msgID,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnDeleteAllMsgInfo()
	{
		for(int i=0;i<childPanel.Length;i++)
		{
			childPanel[i].SendMessage("OnDeleteAllMsgInfo",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnUpdateInviteFriendCnt()
	{
		for(int i=0;i<childPanel.Length;i++)
		{
			childPanel[i].SendMessage("OnUpdateInviteFriendCnt",SendMessageOptions.DontRequireReceiver);
		}
	}
}

/*
 * Disables this row's receive button, requests deletion of its message and raises OnDeleteMsgInfo
 * with its localSeq.
 */
using UnityEngine;

public class SubMsgDepoPanelRecvBtn : MonoBehaviour {
	
	public SubMsgDepoPanelMsgItem subMsgDepoPanelMsgItem;
	
	void OnClick()
	{
		subMsgDepoPanelMsgItem.recvBtn.enabled=false;
		MyInfo.gPacketProcess.send_CS_R_DEL_MESSAGE(subMsgDepoPanelMsgItem.localSeq);
		UIControl.OnPacketEvent("OnDeleteMsgInfo",subMsgDepoPanelMsgItem.localSeq);
	}
}

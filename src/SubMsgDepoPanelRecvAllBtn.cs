/*
 * Sends a delete request for every listed message, then raises OnDeleteAllMsgInfo to clear the
 * list.
 */
using UnityEngine;

public class SubMsgDepoPanelRecvAllBtn : MonoBehaviour {
	
	public SubMsgDepoPanel subMsgDepoPanel;
	
	void OnClick()
	{
		for(int i=0;i<subMsgDepoPanel.msgItemList.Count;i++)
		{
			MyInfo.gPacketProcess.send_CS_R_DEL_MESSAGE(subMsgDepoPanel.msgItemList[i].localSeq);
		}
		
		UIControl.OnPacketEvent("OnDeleteAllMsgInfo");
	}
}

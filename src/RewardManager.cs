/*
 * Applies queued rewards to the player and shows each in the award panel, one per Update call and
 * only while no popup is open.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RewardManager : MonoBehaviour
{
	/// 1:돈	2:카드	3:캐쉬	4:경험	5:코인	6:티켓
	
	[System.NonSerialized]
	public static List<RewardInfo>	mRewardList = new List<RewardInfo>();
	
	public static void  Apply(int type, int value01, int value02)
	{
		int		ticketCnt = 0;
		// Computed for every type but used only by type 6.
		int		ticketExp = MyInfo.gUserInfo.mTicketExp + value01;
		
		switch(type)
		{
		case 1:
			MyInfo.gUserInfo.AddMoney(value01);
			break;
			
		case 2:
			if(ScriptInfo.IsItem(value01))
				MyInfo.gItemInventory.AddItem(value01, value02);
			else if(ScriptInfo.IsFriend(value01))
				MyInfo.gFriendInventory.AddItem(value01, value02, 0, 0);
			
			break;
			
		case 3:
			MyInfo.gUserInfo.AddCash(value01);
			break;
			
		case 4:
			MyInfo.gUserInfo.mExp += value01;
			break;
			
		case 5:
			MyInfo.gUserInfo.AddCoin(value01);
			break;
			
		case 6:
			// Whole multiples of Define.MAX_TICKET_EXP become tickets; were it 100, a stored 80
			// plus 50 gives 130, one ticket and 30 left. Below the maximum, zero tickets are added
			// and the sum stored.
			if(Define.MAX_TICKET_EXP <= ticketExp)
			{
				ticketCnt = ticketExp / Define.MAX_TICKET_EXP;
				ticketExp = ticketExp % Define.MAX_TICKET_EXP;
			}

			MyInfo.gUserInfo.AddTicket(ticketCnt);
			MyInfo.gUserInfo.mTicketExp = ticketExp;
			break;
			
		default:
			break;
		}
	}

	/// <summary>
	/// Returns true after handling one reward, false when a popup is open or the queue is empty.
	/// </summary>
	public static bool  Update()
	{
		int		iRetVal = 0;
		
		if(0 != UIControl.GetPopupCnt())
		{
			return false;
		}
		
		if(0 != mRewardList.Count)
		{
			AwardPanel	awardPanel	= UIControl.GetUIGameObject((int)EUIPanel.eUIP_AwardPanel).GetComponent<AwardPanel>();
			
			Apply(mRewardList[0].mType, mRewardList[0].mParam01, mRewardList[0].mParam02);
			
			awardPanel.SetInfo(mRewardList[0]);
			UIControl.OpenPopupPanelNew(EUIPanel.eUIP_AwardPanel);
			
			mRewardList.RemoveAt(0);
			
			return true;
		}
		
		return (iRetVal != 0);
	}
}

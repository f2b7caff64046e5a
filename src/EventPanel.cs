/*
 * Mirrors the user's ticket count and ticket experience into labels and a fill gauge each frame,
 * redrawing only when the cached values differ. The caches start at -1, so the first Update always
 * draws. The description panel appears when an animation ends and is hidden on fade in.
 */
using UnityEngine;

[System.Serializable]
public class EventPanel : MonoBehaviour 
{
	public UILabel ticketLbl;
	public UILabel ticketExpLbl;
	public UIFilledSprite gageImgSpr;
	
	[HideInInspector]
	public int localTicket;
	[HideInInspector]
	public float localTicketExp;
	
	public GameObject descPanelObj;
	
	public virtual void OnAnimationEnd ()
	{
		descPanelObj.SetActive(true);
	}

	public virtual void OnFadeIn ()
	{
		descPanelObj.SetActive(false);
	}
	
	public EventPanel ()
	{
		localTicket = -1;
		localTicketExp = -1;
	}
	
	public virtual void Start ()
	{
		// Resetting here as well forces a redraw whenever the component starts again.
		localTicket = -1;
		localTicketExp = -1;
	}

	public virtual void Update ()
	{
		  if(localTicket != MyInfo.gUserInfo.GetTicket())
		  {
		  	localTicket = MyInfo.gUserInfo.GetTicket();
		  	ticketLbl.text = localTicket.ToString("#0");
		  }
		  if(localTicketExp != MyInfo.gUserInfo.mTicketExp)
		  {
		  	localTicketExp = MyInfo.gUserInfo.mTicketExp;
		  	ticketExpLbl.text = localTicketExp.ToString("#0") + "/" + Define.MAX_TICKET_EXP.ToString("#0");
		  	// localTicketExp is a float, so this is real division: 30 of 60 gives 0.5.
		  	gageImgSpr.fillAmount = localTicketExp / Define.MAX_TICKET_EXP;
		  }
	}

}

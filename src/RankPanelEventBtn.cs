/*
 * Shows the player's ticket count and ticket experience, rewriting labels only when the MyInfo
 * values differ from the cached ones. The gauge fill is mTicketExp / MAX_TICKET_EXP; for example,
 * 30 of 60 gives 0.5.
 */
using UnityEngine;
using Boo.Lang.Runtime;


public class RankPanelEventBtn : MonoBehaviour {
	public UILabel ticketLbl = null;

	public UILabel ticketExpLbl = null;

	public UIFilledSprite gageImgSpr = null;

	[HideInInspector]
	public int localTicket = -1;

	[HideInInspector]
	public float localTicketExp = -1;

	// Use this for initialization
	void Start () 
	{
		// Setting -1 makes the first Update rewrite both labels, as long as the real values are
		// not -1.
		localTicket = -1;
		localTicketExp = -1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( localTicket != MyInfo.gUserInfo.GetTicket() )
		{
			localTicket = MyInfo.gUserInfo.GetTicket();

			ticketLbl.text = localTicket.ToString("#0");
		}

		if( localTicketExp != MyInfo.gUserInfo.mTicketExp )
		{
			localTicketExp = MyInfo.gUserInfo.mTicketExp;

			ticketExpLbl.text = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "卡牌点数 ", localTicketExp.ToString("#0") ), "/" ), Define.MAX_TICKET_EXP.ToString("#0") );

			gageImgSpr.fillAmount = (localTicketExp / Define.MAX_TICKET_EXP);
		}
	}
}

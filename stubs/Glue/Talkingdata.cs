// Stand-in for the outside billing and analytics glue: the object named "Talkingdata" that the game
// messages by name (an SDK's scene object; its script is not among the game's files). Headless there
// is no payment: every purchase request (BuyCoin) ends unpaid. Where the requesting code has a
// failure path it is answered there (GameManager.BuyFail, for the in-run meteor and slow purchases
// 8 and 9, which paused the run); other callers have none and wait, granting nothing. The success
// paths (CashPurchasePanel.BuyCoinSuccess, ReStartPanel.BuyCoinSuccess, PresentPanel.BuySuccess...)
// are never called from here. The analytics events (BuyCoinRequest, BuyItem, UseItem, BuyCoinSuccess)
// and Music are received and logged.
using UnityEngine;

public class Talkingdata : MonoBehaviour
{
	void BuyCoin(int index)
	{
		Debug.Log("Talkingdata: BuyCoin " + index + ": not paid");
		if (index != 8 && index != 9) return;
		GameObject gm = GameObject.FindWithTag("GameManager");
		if (gm != null) gm.SendMessage("BuyFail", SendMessageOptions.DontRequireReceiver);
	}

	void BuyCoinRequest(int id) { Debug.Log("Talkingdata: BuyCoinRequest " + id); }

	void BuyCoinSuccess() { Debug.Log("Talkingdata: BuyCoinSuccess"); }

	void BuyItem(int id) { Debug.Log("Talkingdata: BuyItem " + id); }

	void UseItem(int id) { Debug.Log("Talkingdata: UseItem " + id); }

	void Music() { Debug.Log("Talkingdata: Music"); }
}

/*
 * One day card: Awake hides its tick, SetThisDayOn shows the tick and SetThisDayOff dims the card
 * to alpha 0.7.
 */
using UnityEngine;

[System.Serializable]
public class DailyGiftCard : MonoBehaviour
{

	public UIPanelAlpha CardAplah;
	public GameObject Tick;

	public virtual void Awake ()
	{
		CardAplah = (UIPanelAlpha)GetComponent("UIPanelAlpha");
		Tick.active = false;
	}

	public void SetThisDayOff ()
	{
		CardAplah.alpha = 0.7f;
	}

	public void SetThisDayOn ()
	{
			Tick.active = true;
	}

}

/*
 * A flippable award card. A click charges the panel's current price, picks an award either through
 * a network request or a local weighted roll, and turns the card with a scale tween. Tween group 0
 * is the flip: Turn plays it forward, and OnAnimationEnd reverses it and reveals the award face.
 * Init hides the face and plays group 1, and the end of that tween returns the group to 0 and
 * re-enables the collider. The card writes selectedCardBtn, awardIndex, cardBtn and price on the
 * shared awardPanel.
 */
using UnityEngine;
using System.Collections;
using NaGUIInfo;

[System.Serializable]
public class CardPanelCardBtn : MonoBehaviour 
{
	/// <summary>
	/// Shared panel: it supplies price and coinLbl, and it receives the selected card, the award
	/// index and the list of turned cards.
	/// </summary>
	public CardPanel awardPanel;
	public GameObject awardImg;
	public UILabel awardDescLbl;
	
	[HideInInspector]
	public UIButtonTween scaleBtnTween;
	[HideInInspector]
	public UIImageButton imageBtn;
	public BoxCollider boxCollider;
	
	[HideInInspector]
	public bool selected;
	
	public virtual void Start () 
	{
		scaleBtnTween = GetComponent<UIButtonTween>();
		imageBtn = GetComponent<UIImageButton>();
		boxCollider = GetComponent<BoxCollider>();
		
		// The collider is switched on at start. Init switches it off until its group 1 tween ends.
		boxCollider.enabled = true;
		 
	}

	public virtual IEnumerator OnClick ()
	{
		// Set before the payment check, so it stays true even when the player cannot pay.
		selected = true;
		
		// The flip proceeds only when SubtractMoney reports success. Otherwise the shortage branch
		// runs.
		if(MyInfo.gUserInfo.SubtractMoney(awardPanel.price) == true)
		{
			awardPanel.SetState(EAwardPanelState.eAPS_Select);
			if(MyInfo.gUseNetwork == true)
			{
				// In network mode the card only records itself and sends the request. Turning the
				// card and changing the price are not done here.
				awardPanel.selectedCardBtn = this;
				MyInfo.gPacketProcess.send_CS_S_GET_EVENTAWARDINFO();
			}
			else
			{
				// Integer Random.Range excludes its upper bound, so the roll is 0 to
				// gMaxEventAwardRate - 1.
				int randomValue = Random.Range(0, ScriptInfo.gMaxEventAwardRate);
				awardPanel.awardIndex = GetRandomAwardIndex(randomValue);
				
				awardPanel.selectedCardBtn = this;
				awardPanel.cardBtn.Add(this);
				Turn(awardPanel.awardIndex);
				
				// Price progression per flip: 0 becomes 1000, and after that it doubles to 2000,
				// 4000 and so on.
				if(awardPanel.price == 0) awardPanel.price = 1000;
				else awardPanel.price *= 2;
				
				// The new price is written to the label one second after the flip starts.
				yield return new WaitForSeconds(1);
				awardPanel.coinLbl.text = "本次翻牌" + awardPanel.price + "金币";
			}			
		}
		else
		{
			awardPanel.coinLbl.text = "金币不足，请购买后再来！";
			UIControl.OnLinkMoney();
			UIControl.OpenUIScene(EUIState.eUIS_Rank);
			// The shortage message stays a second, then the price label is restored.
			yield return new WaitForSeconds(1);
			awardPanel.coinLbl.text = "本次翻牌" + awardPanel.price + "金币";
		}
	}

	/// <summary>
	/// Weighted pick that subtracts each rate in turn. With rates 50, 30, 20 and a roll of 65: 65
	/// is not below 50, which leaves 15, and 15 &lt; 30 returns index 1. It returns -1 if the roll
	/// is not below the sum of all rates.
	/// </summary>
	public virtual int GetRandomAwardIndex (int randomValue)
	{
		int i;
		for(i=0; i< ScriptInfo.gScriptEventAwardInfo.Count;i++)
		{
		    if(randomValue < ScriptInfo.gScriptEventAwardInfo[i].mRate)
		    	return i;
		    else
		    	randomValue -= ScriptInfo.gScriptEventAwardInfo[i].mRate;
		}
		return -1;
	}

	/// <summary>
	/// Fills the card face. Money awards use a fixed sprite and show the amount as "+ N" (500
	/// becomes "+ 500"). Item awards use the item's icon and name. Other types, or an item the shop
	/// lookup cannot find, return false.
	/// </summary>
	public virtual bool SetInfo (EventAwardInfo eventAwardInfo)
	{
		if(eventAwardInfo.mType == (int)EAwardType.eAT_Money)
		{
			awardImg.GetComponent<UISprite>().spriteName = "MoneyPurchseIconImg3";
			awardDescLbl.text = eventAwardInfo.mParam01.ToString("+ #0");
		}
		else if(eventAwardInfo.mType == (int)EAwardType.eAT_Item)
		{
			ScriptItemInfo itemInfo = new ScriptItemInfo();
			if(ShopInfo.GetScriptItemInfo(eventAwardInfo.mParam01, itemInfo))
			{
				awardImg.GetComponent<UISprite>().spriteName = itemInfo.mIconSpriteName;
				awardDescLbl.text = itemInfo.mName;
			}
			else return false;
		}
		else return false;

		return true;
	}

	/// <summary>
	/// A -1 index or a failed SetInfo skips the tween, so the card stays face down.
	/// </summary>
	public virtual void Turn (int awardIndex)
	{
		if(-1 == awardIndex) return;
		if(false == SetInfo(ScriptInfo.gScriptEventAwardInfo[awardIndex])) return;

		scaleBtnTween.playDirection = AnimationOrTween.Direction.Forward;
		scaleBtnTween.Play(true);
	}

	/// <summary>
	/// Same as the index overload but takes the award data directly, with no -1 check.
	/// </summary>
	public virtual void Turn (EventAwardInfo eventAwardInfo)
	{
		if(false == SetInfo(eventAwardInfo))
			return;
		
		scaleBtnTween.playDirection = AnimationOrTween.Direction.Forward;
		scaleBtnTween.Play(true);		
	}

	/// <summary>
	/// Group 0: after the forward half, the tween is played in reverse, the image button is
	/// disabled and the face is shown. When the reverse half ends, the Forward test fails and
	/// nothing happens. Any other group (Init uses 1) resets the group to 0 and enables clicks.
	/// </summary>
	public virtual void OnAnimationEnd ()
	{
		if(scaleBtnTween.tweenGroup == 0)
		{
			if(AnimationOrTween.Direction.Forward.Equals(scaleBtnTween.playDirection) == true)
			{
				scaleBtnTween.playDirection = AnimationOrTween.Direction.Reverse;
				scaleBtnTween.Play(true);
				
				imageBtn.enabled = false;
				awardImg.SetActive(true);
				awardDescLbl.gameObject.SetActive(true);
			}
		}
		else
		{
			scaleBtnTween.tweenGroup = 0;
			boxCollider.enabled = true;
		}
	}

	/// <summary>
	/// Waits half a second, then clears the selection and hides the face. Clicks stay disabled
	/// until the group 1 tween finishes in OnAnimationEnd.
	/// </summary>
	public virtual IEnumerator Init ()
	{
		yield return new WaitForSeconds(0.5f);
		
		selected = false;
		
		boxCollider.enabled = false;
		imageBtn.enabled = true;
		awardImg.SetActive(false);
		awardDescLbl.gameObject.SetActive(false);
		scaleBtnTween.playDirection = AnimationOrTween.Direction.Forward;
		scaleBtnTween.tweenGroup = 1;
		scaleBtnTween.Play(true);
	}

}

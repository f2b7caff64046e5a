/*
 * Handles the Yes and No buttons of an offer panel. No sends Pause, ChangeStartUse and ChangeState
 * with GST_DEATH to gameManager, then hides the panel. Yes sends a BuyCoin request with code 10.
 * BuySuccess grants a bundle of items and coins, then runs the same closing steps as No.
 */
using System;

[Serializable]
public class PresentPanel : UnityEngine.MonoBehaviour
{
	public EHudQuitPanelBtnType btnType;

	public UnityEngine.GameObject targetPanelObj;

	public UnityEngine.GameObject gameManager;

	public PresentPanel()
	{
		btnType = EHudQuitPanelBtnType.eHQB_None;
	}

	public virtual void OnClick()
	{
		EHudQuitPanelBtnType eHudQuitPanelBtnType = btnType;
		if (eHudQuitPanelBtnType == EHudQuitPanelBtnType.eHQB_Yes)
		{
			OnClickYes();
		}
		else
		{
			if (eHudQuitPanelBtnType == EHudQuitPanelBtnType.eHQB_No)
			{
				OnClickNo();
			}
		}
	}

	public virtual void OnClickYes()
	{
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("Talkingdata");
		if (gameObject != null)
		{
			// DontRequireReceiver keeps the call from logging an error when the found object has
			// no BuyCoin handler; if no object has that name, the request is skipped.
			gameObject.SendMessage("BuyCoin", 10, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnClickNo()
	{
		gameManager.SendMessage("Pause");
		gameManager.SendMessage("ChangeStartUse");
		gameManager.SendMessage("ChangeState", GameSceneInfo.GST_DEATH);
		targetPanelObj.SetActive(false);
	}

	public virtual void BuySuccess()
	{
		// Each grant is written twice, once to the saved count under a key such as "ItemCnt17" and
		// once to the in-memory inventory, so the two stay in step. Shop items 17, 13 and 11 gain
		// 20, 10 and 10, and 20 coins are credited.
		UnityEngine.PlayerPrefs.SetInt(((string)"ItemCnt") + 17, UnityEngine.PlayerPrefs.GetInt(((string)"ItemCnt") + 17) + 20);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[17].mType, 20);
		UnityEngine.PlayerPrefs.SetInt(((string)"ItemCnt") + 13, UnityEngine.PlayerPrefs.GetInt(((string)"ItemCnt") + 13) + 10);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[13].mType, 10);
		MyInfo.gUserInfo.AddCoin(20);
		UnityEngine.PlayerPrefs.SetInt(((string)"ItemCnt") + 11, UnityEngine.PlayerPrefs.GetInt(((string)"ItemCnt") + 11) + 10);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[11].mType, 10);
		// Same closing sequence as OnClickNo, sent before the panel is hidden.
		gameManager.SendMessage("Pause");
		gameManager.SendMessage("ChangeStartUse");
		gameManager.SendMessage("ChangeState", GameSceneInfo.GST_DEATH);
		targetPanelObj.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

/*
 * Same Yes and No offer as PresentPanel, with different closing steps. No only sends Pause to
 * gameManager and hides the panel. BuySuccess grants the same bundle, adds ten to
 * GameSceneInfo.MeteoCount, and sends Pause and ChangeStartUse without any ChangeState.
 */
using System;

[Serializable]
public class PresentPanelWhileBoos : UnityEngine.MonoBehaviour
{
	public EHudQuitPanelBtnType btnType;

	public UnityEngine.GameObject targetPanelObj;

	public UnityEngine.GameObject gameManager;

	public PresentPanelWhileBoos()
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
			// Sends purchase code 10, the same as PresentPanel, and is skipped if no object with
			// that name exists.
			gameObject.SendMessage("BuyCoin", 10, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnClickNo()
	{
		gameManager.SendMessage("Pause");
		targetPanelObj.SetActive(false);
	}

	public virtual void BuySuccess()
	{
		// Saved counts under "ItemCnt17", "ItemCnt13" and "ItemCnt11" rise by 20, 10 and 10,
		// matching inventory entries are added, and 20 coins are credited.
		UnityEngine.PlayerPrefs.SetInt(((string)"ItemCnt") + 17, UnityEngine.PlayerPrefs.GetInt(((string)"ItemCnt") + 17) + 20);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[17].mType, 20);
		UnityEngine.PlayerPrefs.SetInt(((string)"ItemCnt") + 13, UnityEngine.PlayerPrefs.GetInt(((string)"ItemCnt") + 13) + 10);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[13].mType, 10);
		MyInfo.gUserInfo.AddCoin(20);
		UnityEngine.PlayerPrefs.SetInt(((string)"ItemCnt") + 11, UnityEngine.PlayerPrefs.GetInt(((string)"ItemCnt") + 11) + 10);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[11].mType, 10);
		// Unlike PresentPanel, this raises GameSceneInfo.MeteoCount by ten and sends no state
		// change.
		GameSceneInfo.MeteoCount += 10;
		gameManager.SendMessage("Pause");
		gameManager.SendMessage("ChangeStartUse");
		targetPanelObj.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

/*
 * Panel offering five choices, selected by btnType: baton, token, cash, a paid purchase, or
 * declining. Baton and token send Pause and then UseBaton or UseToken to gameManager, and close
 * the panel. The paid path sends a BuyCoin request with code 7, and BuyCoinSuccess sends Pause and
 * UseRMB and closes the panel. Declining opens the present panel instead.
 */
using System;

[Serializable]
public class ReStartPanel : UnityEngine.MonoBehaviour
{
	public EHudPropPanelBtnType btnType;

	public UnityEngine.GameObject gameManager;

	public UnityEngine.GameObject targetPanelObj;

	public ReStartPanel()
	{
		// Defaults to the baton choice, so a button whose type is never set acts as UseBaton.
		btnType = EHudPropPanelBtnType.UseBaton;
	}

	public virtual void OnClick()
	{
		EHudPropPanelBtnType eHudPropPanelBtnType = btnType;
		if (eHudPropPanelBtnType == EHudPropPanelBtnType.UseBaton)
		{
			OnClickBaton();
		}
		else
		{
			if (eHudPropPanelBtnType == EHudPropPanelBtnType.UseToken)
			{
				OnClickToken();
			}
			else
			{
				if (eHudPropPanelBtnType == EHudPropPanelBtnType.UseCash)
				{
					OnClickCash();
				}
				else
				{
					if (eHudPropPanelBtnType == EHudPropPanelBtnType.UseRMB)
					{
						OnClickRMB();
					}
					else
					{
						if (eHudPropPanelBtnType == EHudPropPanelBtnType.DontUse)
						{
							OnClickNo();
						}
					}
				}
			}
		}
	}

	public virtual void OnClickRMB()
	{
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("Talkingdata");
		if (gameObject != null)
		{
			gameObject.SendMessage("BuyCoin", 7, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void BuyCoinSuccess()
	{
		gameManager.SendMessage("Pause");
		gameManager.SendMessage("UseRMB");
		targetPanelObj.SetActive(false);
	}

	public virtual void OnClickCash()
	{
		// The panel closes only when cash is at least 20, but UseCash is sent in either case, and
		// no Pause is sent on this path.
		if (MyInfo.gUserInfo.GetCash() >= 20)
		{
			targetPanelObj.SetActive(false);
		}
		gameManager.SendMessage("UseCash");
	}

	public virtual void OnClickToken()
	{
		gameManager.SendMessage("Pause");
		gameManager.SendMessage("UseToken");
		targetPanelObj.SetActive(false);
	}

	public virtual void OnClickBaton()
	{
		gameManager.SendMessage("Pause");
		gameManager.SendMessage("UseBaton");
		targetPanelObj.SetActive(false);
	}

	public virtual void OnClickNo()
	{
		// Asks the game manager to open the present panel before this one hides.
		gameManager.SendMessage("OpenPresentPanel");
		targetPanelObj.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

/*
 * Routes a menu button click by btnType. Return sends "Pause" to the object tagged GameManager and
 * closes targetPanelObj, while GoHome swaps targetPanelObj for quitPanelObj.
 */
using System;

[Serializable]
public class MenuPanelBtn : UnityEngine.MonoBehaviour
{
	public EHudMenuPanelBtnType btnType;

	public UnityEngine.GameObject targetPanelObj;

	public UnityEngine.GameObject quitPanelObj;

	public MenuPanelBtn()
	{
		btnType = EHudMenuPanelBtnType.eHBT_None;
	}

	public virtual void OnClick()
	{
		EHudMenuPanelBtnType eHudMenuPanelBtnType = btnType;
		if (eHudMenuPanelBtnType == EHudMenuPanelBtnType.eHBT_Return)
		{
			OnClickReturn();
		}
		else
		{
			if (eHudMenuPanelBtnType == EHudMenuPanelBtnType.eHBT_Replay)
			{
				OnClickReplay();
			}
			else
			{
				if (eHudMenuPanelBtnType == EHudMenuPanelBtnType.eHBT_GoHome)
				{
					OnClickGoHome();
				}
			}
		}
	}

	public virtual void OnClickReturn()
	{
		// Needs an object tagged GameManager in the scene; FindGameObjectWithTag returns null
		// otherwise, and the SendMessage call then throws.
		UnityEngine.GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");
		targetPanelObj.SetActive(false);
	}

	public virtual void OnClickReplay()
	{
	}

	public virtual void OnClickGoHome()
	{
		targetPanelObj.SetActive(false);
		quitPanelObj.SetActive(true);
	}

	public virtual void Main()
	{
	}
}

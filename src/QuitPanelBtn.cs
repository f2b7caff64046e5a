/*
 * Yes and No buttons of the quit dialog. Yes asks RecordManager, if present, to report the result,
 * then loads HomeScene. No sends Pause to the GameManager-tagged object and hides the dialog.
 */
using System;

[Serializable]
public class QuitPanelBtn : UnityEngine.MonoBehaviour
{
	public EHudQuitPanelBtnType btnType;

	public UnityEngine.GameObject targetPanelObj;

	public QuitPanelBtn()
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
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("RecordManager");
		if (gameObject != null)
		{
			gameObject.SendMessage("ReportResult");
		}
		// Set before loading, so the static value is already in place when HomeScene starts.
		UIControl.StartUIState = EUIState.eUIS_Result;
		UnityEngine.Application.LoadLevel("HomeScene");
	}

	public virtual void OnClickNo()
	{
		UnityEngine.GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");
		targetPanelObj.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

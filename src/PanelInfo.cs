/*
 * Tracks a UI panel's ID and state and toggles its GameObject. Opening activates it at once, while
 * closing only clears panelActive, so the object stays active until OnAnimationEnd applies the
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class PanelInfo : MonoBehaviour
{
	public EUIPanel			panelID;
	public EUIPanelState	panelState;
	
	public bool			panelActive;

	public PanelInfo()
	{
		panelID	= EUIPanel.eUIP_None;
		panelState	= EUIPanelState.eUIPS_Off;
	}

/// <summary>
/// Start hides the panel and resets it to off, whatever the inspector set.
/// </summary>
public virtual void Start(){
		panelState		= EUIPanelState.eUIPS_Off;
		panelActive		= false;
		gameObject.SetActive(panelActive);
		
	}


	public virtual void OnOpenPanel()
	{
		panelState		= EUIPanelState.eUIPS_On;
		panelActive		= true;
		gameObject.SetActive(panelActive);
	}

	public virtual void OnClosePanel()
	{
		panelState		= EUIPanelState.eUIPS_Off;
		panelActive		= false;
	}


	public virtual void OnOpenPopupPanel()
	{
		panelState		= EUIPanelState.eUIPS_Popup;
		panelActive		= true;
		gameObject.SetActive(panelActive);
	}

	public virtual void OnClosePopupPanel()
	{
		panelState		= EUIPanelState.eUIPS_Off;
		panelActive		= false;
	}

	public virtual void OnAnimationEnd()
	{
		gameObject.SetActive(panelActive);
	}
}

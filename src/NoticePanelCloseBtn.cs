/*
 * Closes the popup named by panelID, tearing down the web view first; webView must be assigned.
 */
using UnityEngine;

[System.Serializable]
public class NoticePanelCloseBtn : MonoBehaviour
{
	public	EUIPanel				panelID		= EUIPanel.eUIP_None;
	
	public	NoticePanelWebView		webView;
	
	public virtual void OnClick()
	{
		webView.DestroyWebView();
		
		UIControl.ClosePopupPanel(panelID);
	}
}

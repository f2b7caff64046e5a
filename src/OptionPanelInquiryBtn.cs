/*
 * Opens the support inquiry page in the external browser when clicked.
 */
using UnityEngine;

[System.Serializable]
public class OptionPanelInquiryBtn : MonoBehaviour {
	
	public virtual void OnClick()
	{
		Application.OpenURL("http://support.example/g.php?n=922");		
	}
}

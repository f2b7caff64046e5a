/*
 * On fade-in, shows the user's platform ID in a label, formatted as a whole number.
 */
using UnityEngine;

[System.Serializable]
public class OptionPanel : MonoBehaviour
{
	public	UILabel		appUserPlatformIDLbl;
	
	// 패널이 페이드 인시 
	public virtual void OnFadeIn()
	{
		// user info
		appUserPlatformIDLbl.text     	= MyInfo.gUserInfo.mPlatformUserID.ToString("#0");
	}
	
	
	
}

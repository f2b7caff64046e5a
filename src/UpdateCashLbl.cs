/*
 * Mirrors the user's cash into the UILabel of the same object and into PlayerPrefs under "mCash"
 * whenever the value changes.
 */
using UnityEngine;

[System.Serializable]
public class UpdateCashLbl : MonoBehaviour  
{
    public int labelValue;
	
	public new void Awake() 
	{
		// -1 forces the first unskipped Update to write the label.
		labelValue	= -1;	
	}
	
	public void Update ()
	{		
		if( UIControl.DoSkip( 2)) return;
		
		if( labelValue != MyInfo.gUserInfo.GetCash())
		{
			labelValue		= MyInfo.gUserInfo.GetCash();
			PlayerPrefs.SetInt("mCash", labelValue);
			
			UILabel label	= (UILabel)GetComponent<UILabel>();
			// Formats with group separators, so 1234567 shows as "1,234,567" and 0 shows as "0".
			label.text		= labelValue.ToString( "#,#0");	
		}
	}
}

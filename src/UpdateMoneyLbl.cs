/*
 * Mirrors the user's money into the UILabel of the same object and into PlayerPrefs under "mMoney"
 * whenever the value changes.
 */
using UnityEngine;

[System.Serializable]
public class UpdateMoneyLbl : MonoBehaviour  
{
    public int labelValue;
	
	public new void Awake() 
	{
		// -1 forces the first unskipped Update to write the label.
		labelValue	= -1;	
	}
	
	public void Update ()
	{		
		// The money check is skipped on frames UIControl.DoSkip(2) reports.
		if( UIControl.DoSkip( 2)) return;
		
		if( labelValue != MyInfo.gUserInfo.GetMoney())
		{
			labelValue		= MyInfo.gUserInfo.GetMoney();
			PlayerPrefs.SetInt("mMoney", labelValue);
			
			UILabel label	= (UILabel)GetComponent<UILabel>();
			label.text		= labelValue.ToString( "#,#0");		
		}
	}
}

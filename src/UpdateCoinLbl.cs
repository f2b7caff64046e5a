/*
 * Mirrors the user's coin count into the UILabel of the same object and into PlayerPrefs under
 * "mCoin" whenever the value changes.
 */
using UnityEngine;

[System.Serializable]
public class UpdateCoinLbl : MonoBehaviour  
{		
	public int labelValue;
	
	public new void Awake() 
	{
		// -1 differs from any count read later, so the first unskipped Update always writes the
		// label.
		labelValue	= -1;		
	}

	public new void Start() 
	{		
	}
	
	public void Update ()
	{	
		if( UIControl.DoSkip( 2)) return;
		
		if( labelValue != MyInfo.gUserInfo.GetCoin())
		{
			labelValue		= MyInfo.gUserInfo.GetCoin();
			PlayerPrefs.SetInt("mCoin", labelValue);
			
			UILabel label	= (UILabel)GetComponent<UILabel>();
			// Formats with group separators, so 1234567 shows as "1,234,567".
			label.text		= labelValue.ToString( "#,#0");		
		}
	}
}

/*
 * Shows the equipped character model on the state panel, together with a weapon-level label and a
 * select button, by polling MyInfo.gCharInventory from Update. Start shows the character stored in
 * PlayerPrefs under "EquipedCharType"; later changes to the equipped item switch the model through
 * EquipChar.
 */
using UnityEngine;
using Boo.Lang.Runtime;


[System.Serializable]
public class StatePanelCharBtn : MonoBehaviour  
{  
	public GameObject openPanelObj;
	
	public UILabel levelLbl;
	
	public GameObject[] charObj;
	public GameObject selectBtn;	
	
	[HideInInspector]
	public	int		localLevel;
	[HideInInspector]
	public  int		tempLevel;
	public int localSelectedCharType;
  	
	public new void Start() 
	{
		// Uses 1 when no character type has been saved yet.
		EquipChar(PlayerPrefs.GetInt("EquipedCharType", 1));
		selectBtn.SetActive(false);		
	}
		
	public new void OnPress_disabled()
	{
		if( !HomeSceneMain.IsLoginCompleted()) return;
		
		if( null != openPanelObj)
			openPanelObj.SendMessage( "OpenPanel", SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void Update ()
	{
		// On frames that UIControl.DoSkip(10) reports, the label and select button are hidden
		// instead of updated.
		if( UIControl.DoSkip( 10))
		{
			levelLbl.enabled	= false;
			selectBtn.SetActive(false);
			return;
		}
		 
		tempLevel = MyInfo.gCharInventory.GetWeaponLevel();		
		if( localLevel != tempLevel)
		{
			localLevel			= tempLevel;   
			// Rebuilt only when the level changes; the "#" format prints nothing for zero, so
			// level 0 shows as "Lv. ".
			levelLbl.text		        = "Lv. " + localLevel.ToString( "#");
		}
		
		if( !levelLbl.enabled)
			levelLbl.enabled	= true;
		
		//button? 是否显示
		if( !selectBtn.activeSelf)
			selectBtn.SetActive(true);
		
		// Compares with the stored type each frame, so the model is switched once per change
		// rather than every frame.
		if( localSelectedCharType != MyInfo.gCharInventory.GetEquipedItem())
		{
			localSelectedCharType = MyInfo.gCharInventory.GetEquipedItem();
			Debug.Log(localSelectedCharType);
			EquipChar(localSelectedCharType);
		}	
	}
	
	/// <summary>
	/// Hides every model first, then shows the one whose index matches the type (Normal 0, Rabbit
	/// 1, Elf 2, Witch 3, Princess 4); any other type leaves all models hidden.
	/// </summary>
	public void EquipChar(int charType)
	{
		SetAllEnable(false);
		
		switch( charType) 
		{
			case (int)ePlayerType.Normal:  
				charObj[0].SetActive(true);
				break;
			case (int)ePlayerType.Rabbit:
				charObj[1].SetActive(true);
				break;
			case (int)ePlayerType.Elf:
				charObj[2].SetActive(true);
				break;
			case (int)ePlayerType.Witch:
				charObj[3].SetActive(true);  
				break;
			case (int)ePlayerType.Princess:
				charObj[4].SetActive(true);
				break;
		}
	}	
	
	public void SetAllEnable(bool active)
	{		
		for( int i=0; i < charObj.Length; i++)            
			charObj[i].SetActive(active);
	}
}

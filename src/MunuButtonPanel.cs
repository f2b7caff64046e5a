/*
 * Starts a game run and keeps the visible start button in step with MyInfo.gGameMode, swapping the
 * normal and versus button objects.
 */
using UnityEngine;


[System.Serializable]
public class MunuButtonPanel : MonoBehaviour  
{
  	public GameObject		normalStartBtnObj;	
	public GameObject		versusStartBtnObj;
	
	public new void OnGameStart()
	{
		// Clears the saved-result flag and both result records before the loading scene opens.
		MyInfo.gbSaveGameResult			= false;
		MyInfo.gRecentGameResultInfo.Init();
		MyInfo.gUpdateGameResultInfo.Init();
		
		UIControl.OpenUIScene( EUIState.eUIS_GameLoading);
	}	
	
	public void Update ()
	{
		if( eGameMode.eGM_Normal.Equals(MyInfo.gGameMode))
		{
			// Acts only when the wanted button is hidden, so frames after a swap do nothing; any
			// other mode leaves both buttons as they are.
			if( !normalStartBtnObj.activeSelf)
			{
				normalStartBtnObj.SetActive(true);
				versusStartBtnObj.SetActive(false);
			}
		}
		else if( eGameMode.eGM_Versus.Equals(MyInfo.gGameMode))
		{
			if( !versusStartBtnObj.activeSelf)
			{
				versusStartBtnObj.SetActive(true);
				normalStartBtnObj.SetActive(false);			
			}		
		}
	}
}

/*
 * Counts ticked agreement checkboxes in a counter shared by all instances. Once two are ticked, a
 * one-second timer starts. When it runs out, the panel's web views are destroyed, the stipulation
 * flag is cleared and the popup closes. Unticking below two cancels the timer.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StipulationPanelCheckBtn : MonoBehaviour
{
	public StipulationPanel stipulationPanel = null;
	/// <summary>
	/// Static, so every checkbox instance adds to and reads the same count, and each Awake resets
	/// it to zero.
	/// </summary>
	[System.NonSerialized]public static int stipulationCheckCnt = 0;
	[HideInInspector] public float curLifeTime = 0.0f;
	
	
	public void Awake(){stipulationCheckCnt = 0;}
	
	public void Update()
	{
		// Zero or less means no close is pending.
		if( 0 >= curLifeTime) return;
		curLifeTime -= Time.deltaTime;
		if(0 < curLifeTime) return;
		
		stipulationCheckCnt = 0;
		MyInfo.gbShowStipulation = false;
		stipulationPanel.DestroyWebView();
		UIControl.ClosePopupPanel(EUIPanel.eUIP_StipulationPanel);
	}
	
	public void OnActivate()
	{
		if(GetComponent<UICheckbox>().isChecked)
		{
			stipulationCheckCnt++;
			if(2 <= stipulationCheckCnt)
				{ curLifeTime = 1.0f; }
		}
		else
		{ 
			stipulationCheckCnt--;
			// A count below zero is clamped back to zero and stops the timer.
			if(0 > stipulationCheckCnt)
			{
				stipulationCheckCnt = 0;
				curLifeTime = 0.0f;
				return;
			}
			if(2 > stipulationCheckCnt)
				{ curLifeTime = 0.0f; }
		}
	}
}

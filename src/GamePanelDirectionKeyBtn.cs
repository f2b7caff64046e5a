/*
 * Receives press, click and release messages for an on-screen direction key and tells the left key
 * from the right by btnType.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class GamePanelDirectionKeyBtn  : MonoBehaviour 
{
	/// <summary>
	/// Public, so each key instance carries its own type; the eHGDK_None default matches neither
	/// branch.
	/// </summary>
	public EHudGamePanelDirectionKeyBtnType btnType = EHudGamePanelDirectionKeyBtnType.eHGDK_None;
	
	public virtual void  OnPress (){
		if(btnType.Equals(EHudGamePanelDirectionKeyBtnType.eHGDK_Left))
		{
		}
		else if(btnType.Equals(EHudGamePanelDirectionKeyBtnType.eHGDK_Right))
		{
		}
	}
	
	public virtual void  OnClick (){
		if(btnType.Equals(EHudGamePanelDirectionKeyBtnType.eHGDK_Left))
		{
		}
		else if(btnType.Equals(EHudGamePanelDirectionKeyBtnType.eHGDK_Right))
		{
		}
	}
	
	public virtual void  OnRelease (){
		if(btnType.Equals(EHudGamePanelDirectionKeyBtnType.eHGDK_Left))
		{
		}
		else if(btnType.Equals(EHudGamePanelDirectionKeyBtnType.eHGDK_Right))
		{
		}
	}
}

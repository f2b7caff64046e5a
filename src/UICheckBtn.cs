/*
 * A two-checkbox toggle. A click flips which of the on and off boxes is checked and sends
 * OnClickOff or OnClickOn to an optional notify object; SetState sets the pair without notifying.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UICheckBtn : MonoBehaviour
{
	public UICheckbox onBtn = null;
	public UICheckbox offBtn = null;
	public GameObject notifyObj = null;
	
	public void SetState(bool pressed)
	{
		// pressed true checks the off box, and false checks the on box.
		if(pressed)
		{
			onBtn.isChecked = false;
			offBtn.isChecked = true;
		}
		else
		{
			onBtn.isChecked = true;
			offBtn.isChecked = false;
		}
	}
	
	public void OnClick()
	{
		if(onBtn.isChecked)
		{
			onBtn.isChecked = false;
			offBtn.isChecked = true;
			if(null != notifyObj)
				notifyObj.SendMessage("OnClickOff", SendMessageOptions.DontRequireReceiver);
		}
		else if(offBtn.isChecked)
		{
			onBtn.isChecked = true;
			offBtn.isChecked = false;
			if(null != notifyObj)
				notifyObj.SendMessage("OnClickOn", SendMessageOptions.DontRequireReceiver);
		}
	}
}

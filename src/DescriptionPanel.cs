/*
 * Types a tutorial line out one character at a time. SetDescriptionText stores the line and clears
 * TutorialManager.MessageFinish. Update adds a character each checkTime seconds, and one tick
 * after the last character it sets isFinish and MessageFinish. SetDescriptionTextFull skips to the
 * whole line, and Pause toggles a freeze of the typing.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class DescriptionPanel  : MonoBehaviour {
	
	
	public bool isPause;
	
	public UILabel lineLbl;
	public GameObject touchBtn;
	public GameObject textPanel;
	public GameObject backPanel;
	
	public string strLine;
	public int lineCount;
	public bool isFinish;
	
	public float checkTime = 0.05f;
	public float nowTime;
	
	public virtual void  Start (){
		isPause = false;
		lineLbl.text = string.Empty;
		lineCount = 0;
		nowTime = 0;
		isFinish = true;
	}
	
	public virtual void  Pause (){
		isPause = !isPause;
	}
	
	public virtual void  Update (){
		if((isPause == true))
		{
			return;
		}
		if(isFinish == false)
		{
			// Only one checkTime is taken off per frame, so at most one character appears per
			// frame; at 60 fps and 0.05 s a character lands about every third frame.
			if((nowTime >= checkTime))
			{
				nowTime -= checkTime;	// Check Time 보다 Now Time 이 클경우. 
				if(lineCount < strLine.Length)
				{
					++lineCount;
					lineLbl.text = strLine.Substring(0, lineCount);
				}
				else
				{
					if(lineCount >= strLine.Length)
					{
						isFinish = true;
						TutorialManager.MessageFinish = true;
					}
				}
			}
			nowTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// An empty line is ignored, leaving the current text and flags as they were.
	/// </summary>
	public virtual void  SetDescriptionText ( String str  ){
		if(str.Length <= 0){
		    return;
		}

		strLine = str;
		lineCount = 0;
		nowTime = 0;
		isFinish = false;
		TutorialManager.MessageFinish = false;
	}
	
	public virtual void  ClearText (){
		lineLbl.text = string.Empty;
		strLine = string.Empty;
		lineCount = 0;
	}
	
	public virtual void  SetDescriptionTextFull (){
		if(strLine.Length <= 0){
		    return;
		}
		lineLbl.text = strLine;
		isFinish = true;
		TutorialManager.MessageFinish = true;
	}
	
	public virtual void  SetTextPanel ( bool flag  ){
		if((flag == true))
		{
			textPanel.SetActive(true);
			backPanel.SetActive(true);
		}
		else
		{
			ClearText();
			textPanel.SetActive(false);
			backPanel.SetActive(false);
		}
	}
	
	public virtual void  SetActiveTouchBtn ( bool flag  ){
		touchBtn.SetActive(flag);
	}
	
	public virtual void  SetTouchBtnPos ( Vector2 position  ){
		Vector3 pos = touchBtn.transform.localPosition;
		pos.x = position.x;
		pos.y = position.y;
		touchBtn.transform.localPosition = pos;
	}
}

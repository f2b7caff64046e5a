using UnityEngine;
using System; 
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class DescriptionPanelInGame  : MonoBehaviour {
	
	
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
			// Leftover time carries into the next tick, so typing keeps a steady 0.05 s per
			// character.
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
					// The line finishes one tick after its last character, and only then is
					// MessageFinish set, for GameManager and for TutorialManager (the Tutorial
					// scene's HUD holds this panel too).
					if(lineCount >= strLine.Length)
					{
						isFinish = true;
						GameManager.MessageFinish = TutorialManager.MessageFinish = true;
					}
				}
			}
			nowTime += Time.deltaTime;
		}
	}
	
	public virtual void  SetDescriptionText ( String str  ){
		// An empty string is ignored, leaving the current line and its finished state as they
		// were.
		if(str.Length <= 0){
		    return;
		}

		strLine = str;
		lineCount = 0;
		nowTime = 0;
		isFinish = false;
		// GameManager (TutorialManager in the Tutorial scene) waits on this flag until the line
		// has typed out completely or is forced full.
		GameManager.MessageFinish = TutorialManager.MessageFinish = false;
	}
	
	public virtual void  ClearText (){
		lineLbl.text = string.Empty;
		strLine = string.Empty;
		lineCount = 0;
	}
	
	/// <summary>
	/// Puts out the whole line at once and releases MessageFinish.
	/// </summary>
	public virtual void  SetDescriptionTextFull (){
		if(strLine.Length <= 0){
		    return;
		}
		lineLbl.text = strLine;
		isFinish = true;
		GameManager.MessageFinish = TutorialManager.MessageFinish = true;
	}
	
	public virtual void  SetTextPanel ( bool flag  ){
		if((flag == true))
		{
			textPanel.SetActive(true);
			backPanel.SetActive(true);
		}
		else
		{
			// Clearing on hide leaves strLine empty, so a later full-text request does nothing.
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

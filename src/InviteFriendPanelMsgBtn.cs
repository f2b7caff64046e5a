/*
 * Switches the message storage view to its message tab: a click or a Select message plays both
 * panels' tweens, sends them fade messages, and records tab index 0 on the storage panel.
 */
using UnityEngine;

public class InviteFriendPanelMsgBtn : MonoBehaviour {

	public GameObject fadeOutPanelObj=null;
	public GameObject fadeInPanelObj=null;
	
	public GameObject msgDepoPanel=null;	
	 
	protected void PlayAnimation(GameObject panelObj)
	{
		UIButtonTween tween=null;
		tween = panelObj.GetComponent<UIButtonTween>();
		if(tween==null){ return; }
		tween.Play(true);	
	}
	 
	void Select(){OnClick();}
	 
	void OnClick()
	{
		PlayAnimation(fadeOutPanelObj);
		fadeOutPanelObj.SendMessage("OnFadeOut",SendMessageOptions.DontRequireReceiver);
		
		PlayAnimation(fadeInPanelObj);
		fadeInPanelObj.SendMessage("OnFadeIn",SendMessageOptions.DontRequireReceiver);
		
		msgDepoPanel.SendMessage("SetDisplayPanelIndex",0,SendMessageOptions.DontRequireReceiver);
	}	
}

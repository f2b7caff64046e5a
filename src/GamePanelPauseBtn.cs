/*
 * Keeps targetPanelObj hidden at start. A click sends Pause to the object named TutorialManager in
 * the tutorial, otherwise to the object tagged GameManager, then shows targetPanelObj.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class GamePanelPauseBtn  : MonoBehaviour {
	
	
	public GameObject targetPanelObj;	// 機能停止機となるオブジェクトをインスペクターで登録おかなければならない。
	
	public virtual void  Start (){
		targetPanelObj.SetActive(false);
	}
	
	public virtual void  OnClick (){
		if(TutorialManager.IsTutorial){
			GameObject.Find("TutorialManager").SendMessage("Pause");	// ゲームマネージャー出なければならない、チュートリアルオブジェクトなら、機能を一時停止します。.
		}else{
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");	// ゲームマネージャー	
		}

		targetPanelObj.SetActive(true);
	}
}

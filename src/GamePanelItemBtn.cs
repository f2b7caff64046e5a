/*
 * Runs one item button: the left one sends UseMeteo (or UseMeteoInTutorial), and the right one
 * sends UseSlow, or UseFire in the tutorial. A click counts only in the Normal state. With items
 * left, the button enters CoolTime, where the collider is off and coolImg drains, then a 0.2 s
 * SpotLight phase, then Normal. Update also mirrors the item counts from GameSceneInfo into
 * countLbl and halts while the scene pause bit is set.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class GamePanelItemBtn  : MonoBehaviour {
	
	public EHudGamePanelItemBtnType btnType = EHudGamePanelItemBtnType.eHGBT_None;
	
	// カウントテキストオブジェクト.
	public UILabel countLbl;
	
	// ゲームマネージャー.(砲発射用)
	public GameObject gameManager;
	
	// アイテムカウント.
	public int meteoCount;
	public int slowCount;
	
	// クールタイム.
	public float maxCoolTime = 0.5f;
	/// <summary>
	/// Seconds left in the CoolTime or SpotLight phase; maxCoolTime keeps the CoolTime start value
	/// for the fill ratio.
	/// </summary>
	public float coolTime;
	
	public EHudGamePanelItemBtnState itemBtnState = EHudGamePanelItemBtnState.eGIS_Normal;
	
	// ボタン描けるも実行の割合画像オブジェクト.
	public UIFilledSprite coolImg;
	
	// ボタン暗くするのからボタンを押すことができるようにしなくてはならないことを教えてくれる照明オブジェクト.
	public GameObject spotLightObj;
	
	// ボタンを触ることができないようにする客体.
	[HideInInspector]
	public BoxCollider boxCollider;

	// チュートリアルマネージャーオブジェクト.
	public GameObject tutorialManager;
	
	public virtual void  Awake (){
		// The collider is fetched first because SetStateCoolTime turns it off; each button opens
		// locked for one second, then lit for 0.2 s.
		boxCollider = GetComponent(typeof(BoxCollider)) as BoxCollider;
		
		// ボタンオンオフ適応.
		SetStateCoolTime(1.0f);
	}
	
	public virtual void  Start (){
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		
		meteoCount = GameSceneInfo.MeteoCount;
		slowCount= GameSceneInfo.SlowCount;
		
		if(btnType.Equals(EHudGamePanelItemBtnType.eHGBT_Left))
		{
			// カウントおおよびアイコン設定.
			countLbl.text = meteoCount.ToString("#0");
		}
		else if(btnType.Equals(EHudGamePanelItemBtnType.eHGBT_Right))
		{
			countLbl.text = slowCount.ToString("#0");
		}
	}	
	
	public virtual void  Update (){
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE)
		{
			return; // 中断台段階ならアップデート中止.
		}
		
		if(itemBtnState.Equals(EHudGamePanelItemBtnState.eGIS_CoolTime))
		{
			coolTime -= Time.deltaTime;	// ちょっとずつ市かん減少.
			// Fill ratio: with maxCoolTime 2 and coolTime 0.5 the image is a quarter full; on the
			// last frame it can dip just below zero.
			var temp = coolTime / maxCoolTime;	// 割合.
			coolImg.fillAmount = temp;				// 割合適用！.
		
			if(!(coolTime > 0))	// 市かんがなくなったら.
			{
				SetStateSpotLight();
			}
		}
		else if(itemBtnState.Equals(EHudGamePanelItemBtnState.eGIS_SpotLight))
		{
			coolTime -= Time.deltaTime;
			
			if(!(coolTime > 0))
			{
				SetStateNormal();
			}
		}
		
		if(btnType.Equals(EHudGamePanelItemBtnType.eHGBT_Left))
		{
			if(meteoCount != GameSceneInfo.MeteoCount)
			{
				meteoCount = GameSceneInfo.MeteoCount;
				countLbl.text = meteoCount.ToString("#0");
			}
		}
		else if(btnType.Equals(EHudGamePanelItemBtnType.eHGBT_Right))
		{
			if(slowCount != GameSceneInfo.SlowCount)
			{
				slowCount = GameSceneInfo.SlowCount;
				countLbl.text = slowCount.ToString("#0");
			}
		}
	}
	
	// ボタン押した時その事象を発生させる.
	public virtual void  OnClick (){
		if(!itemBtnState.Equals(EHudGamePanelItemBtnState.eGIS_Normal))
		{
			return;	// 押すことができるのではない.
		}

		if(btnType.Equals(EHudGamePanelItemBtnType.eHGBT_Left))
		{
			// チュートリアルなら流星使用処理
			// (the run's own tutorial; in the Tutorial scene the GameManager-tagged TutorialManager
			// takes UseMeteo, whatever mTutorial says)
			if(MyInfo.gUserInfo.mTutorial && !TutorialManager.IsTutorial){
				gameManager.SendMessage("UseMeteoInTutorial");	
			}else{
				gameManager.SendMessage("UseMeteo");	// 流星使用処理.	
			}			
			// meteoCount is this button's copy, refreshed only in Update, so it still holds the
			// count from before this click. With 1 left the cooldown starts; with 0 the message
			// goes out but the button stays Normal.
			if(0 < meteoCount){
				SetStateCoolTime(GameSceneInfo.MeteoCoolTime);
			}
		}
		else if(btnType.Equals(EHudGamePanelItemBtnType.eHGBT_Right))
		{
			// チュートリアルなら炎使用処理
			if(TutorialManager.IsTutorial == true){
				// tutorialManager is not looked up in Start, unlike gameManager, so it has to be
				// assigned on the instance.
				tutorialManager.SendMessage("UseFire");	
			}else{
				gameManager.SendMessage("UseSlow");	// 減速使用処理.	
			}
			
			if(0 < slowCount){
				SetStateCoolTime(GameSceneInfo.SlowCoolTime);
			}
		}
	}
	
	// 状態伝達(積極的基本形)
	public virtual void  SetStateNormal (){
		itemBtnState = EHudGamePanelItemBtnState.eGIS_Normal;
		boxCollider.enabled = true;

		spotLightObj.SetActive(false);
	}
	
	// 状態伝達(クールタイム(バッテリー)
	public virtual void  SetStateCoolTime ( float time  ){
		itemBtnState = EHudGamePanelItemBtnState.eGIS_CoolTime;
		
		coolTime = time;
		maxCoolTime = time;
		
		boxCollider.enabled = false;
		
	}
	
	// 状態伝達(少しの間だけサイズを大きくして照明を浴びることができる(ボタン押した後)
	public virtual void  SetStateSpotLight (){
		itemBtnState = EHudGamePanelItemBtnState.eGIS_SpotLight;
		coolTime = 0.2f;	
		
		spotLightObj.SetActive(true);		

	}
}

/*
 * Drives the in-game HUD panel. Start hides the passive icons in the tutorial; otherwise it places
 * the item buttons per the HUD option and shows icons per the scene's passive flags. Update
 * redraws distance every frame and reapplies the layout when the option changes. When
 * Define.IsUpdateTime passes, it also redraws money and score and syncs the direction keys. Other
 * methods pass bonus and versus-friend data to child panels and spawn combo labels.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class GamePanel  : MonoBehaviour {	
	
	// 인게임 돈.
	public UILabel moneyLbl;
	// 인게임 스코어.
	public UILabel scoreLbl;
	// 거리.
	public UILabel distanceLbl;
	
	// --------------- オブジェクト -----------------------
	// 네변에 있는 골드이미지.
	public GameObject moneyLblObj;
	// 右上の枠に附属されている金スコア.
	public GameObject scoreLblObj;
	// ポーズボタン.
	public GameObject pauseBtnObj;
	// 攻撃ボタン.
	public GameObject itemBtnObj01;
	// 減速ボタン.
	public GameObject itemBtnObj02;
	
	// 折合コンボオブジェクト.
	public GameObject comboLblObj;
	
	// 種類の1つのパッシブアイテム.（流星）
	public GameObject passiveItemImg01;
	// 2つ目のパッシブアイテム.（減速）
	public GameObject passiveItemImg02;
	// 3つ目のパッシブアイテム（シールド）
	public GameObject passiveItemImg03;
	
	/// <summary>
	/// The two direction keys are switched as a pair; Update reads only this one's activeSelf to
	/// decide whether the pair needs toggling.
	/// </summary>
	public GameObject directionKeyBtnObj01;
	
	public GameObject directionKeyBtnObj02;
	
	public GamePanelBonus bonusPanel;
	public GamePanelVsFriend vsFriendPanel;
	public GameObject vsFriendPanelObj; 
	
	/// <summary>
	/// Timer state passed to Define.IsUpdateTime in Update; the money, score and direction-key
	/// refresh runs only on frames where that call returns true.
	/// </summary>
	[HideInInspector]
	public LocalTime localTime = new LocalTime();

	/// <summary>
	/// Last layout applied by Update. Start applies the option without storing it here, so when the
	/// option is not BothHands the first Update applies it again and records it.
	/// </summary>
	[HideInInspector]
	public EOptionHUDPosition localHUDType = EOptionHUDPosition.eOHP_BothHands;
	
	public virtual void  Start (){
		if(TutorialManager.IsTutorial == true){
			// チュートリアル状態ならアイテムを画面から消しておきます。
			passiveItemImg01.SetActive(false);
			passiveItemImg02.SetActive(false);
			passiveItemImg03.SetActive(false);
		}else{
			SetHUDPosition(MyInfo.gGameOptionInfo.mHUDType);
		
			// 種類の1つのパッシブアイテムの有無！
			if(GameSceneInfo.passiveIncItemTime == true){
				passiveItemImg01.SetActive(true);
			}else{
				passiveItemImg01.SetActive(false);
			}
			// The second passive icon is hidden whatever the scene flags say; this class never
			// turns it on.
			passiveItemImg02.SetActive(false);
			if(GameSceneInfo.passiveShield == true){
				passiveItemImg03.SetActive(true);
			}else{
				passiveItemImg03.SetActive(false);
			}			
		}
	}
		
 	public virtual void  Update (){
 		float m; 
 		// 距離更新部分.
 		m = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		// The "#0M" format rounds to a whole number and appends M, so 123.6 shows as 124M.
		distanceLbl.text = m.ToString("#0M");
		
		if(TutorialManager.IsTutorial == false){
			if(localHUDType != MyInfo.gGameOptionInfo.mHUDType){
				localHUDType = MyInfo.gGameOptionInfo.mHUDType;
				SetHUDPosition(localHUDType);
			}
		}
		
		var nowTimeCheck1 = Define.IsUpdateTime(0.1f, localTime);	// 진행정보 업데이트.
		
 		int I;
		
		if(nowTimeCheck1 == true)
		{
			// 돈 스코어 (거리는 위에서 업데이트한다.
			I = JTool.DecryptInt(GameSceneInfo.PlayMoney);
			moneyLbl.text = I.ToString("#0");
			
			I = JTool.DecryptInt(GameSceneInfo.PlayScore);
			scoreLbl.text = I.ToString("#0");			

			if(TutorialManager.IsTutorial == false){
				if(MyInfo.gGameOptionInfo.mDirectionKey){
		 			if(directionKeyBtnObj01.activeSelf == false){
						directionKeyBtnObj01.SetActive(true);
						directionKeyBtnObj02.SetActive(true);		
					}	
				}else{
					if(directionKeyBtnObj01.activeSelf == true){
						directionKeyBtnObj01.SetActive(false);
						directionKeyBtnObj02.SetActive(false);
					}	
				}
			}
		}
	}
	
	/// <summary>
	/// Outside the tutorial, Update's periodic check sets the keys back to match mDirectionKey, so
	/// this call only lasts where it agrees with that option.
	/// </summary>
	public virtual void  SetDirectionKey ( bool flag  ){
		if(flag == true)
		{
			directionKeyBtnObj01.SetActive(true);
			directionKeyBtnObj02.SetActive(true);
		}
		else
		{
			directionKeyBtnObj01.SetActive(false);
			directionKeyBtnObj02.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only the x of each item button moves. LeftHand puts them at -360 and -280, BothHands at -360
	/// and 360, and RightHand at 280 and 360; any other value leaves them in place.
	/// </summary>
	public virtual void  SetHUDPosition ( EOptionHUDPosition HUDType  ){
		EOptionHUDPosition temp = HUDType;
		Vector3 pos;
		if(temp == EOptionHUDPosition.eOHP_LeftHand)
		{
			var xPos = -360;
			pos = itemBtnObj01.transform.localPosition;
			pos.x = xPos;
			itemBtnObj01.transform.localPosition = pos;		//流星ボタン.
			xPos = -280;
			pos = itemBtnObj02.transform.localPosition;
			pos.x = xPos;
			itemBtnObj02.transform.localPosition = pos;		// ストップボタン.
		}
		else if(temp == EOptionHUDPosition.eOHP_BothHands)
		{
			var xPos = -360;
			pos = itemBtnObj01.transform.localPosition;
			pos.x = xPos;
			itemBtnObj01.transform.localPosition = pos;
			xPos = 360;
			pos = itemBtnObj02.transform.localPosition;
			pos.x = xPos;
			itemBtnObj02.transform.localPosition = pos;
		}
		else if(temp == EOptionHUDPosition.eOHP_RightHand)
		{
			var xPos = 280;
			pos = itemBtnObj01.transform.localPosition;
			pos.x = xPos;
			itemBtnObj01.transform.localPosition = pos;
			xPos = 360;
			pos = itemBtnObj02.transform.localPosition;
			pos.x = xPos;
			itemBtnObj02.transform.localPosition = pos;
		}
	}
	
	/// <summary>
	/// Turns off the image button, the item script (stopping its cooldown Update) and the collider
	/// of both buttons; SetEnableInTutorial does the same for the left button only.
	/// </summary>
	public virtual void  SetEnable ( bool enable  ){
		itemBtnObj01.GetComponent<UIImageButton>().enabled = enable;
		itemBtnObj02.GetComponent<UIImageButton>().enabled = enable;
		itemBtnObj01.GetComponent<GamePanelItemBtn>().enabled = enable;
		itemBtnObj02.GetComponent<GamePanelItemBtn>().enabled = enable;
		itemBtnObj01.GetComponent<Collider>().enabled = enable;
		itemBtnObj02.GetComponent<Collider>().enabled = enable;
	}
	
	// チュートリアル専用です。
	public virtual void  SetEnableInTutorial ( bool enable  ){
		itemBtnObj01.GetComponent<UIImageButton>().enabled = enable;		
		itemBtnObj01.GetComponent<GamePanelItemBtn>().enabled = enable;
		itemBtnObj01.GetComponent<Collider>().enabled = enable;
	}		
	
	public virtual void  ClearBonus (){
		bonusPanel.ClearBonus();
	}
	
	public virtual void  BonusOn ( int type  ){
		bonusPanel.BonusOn(type);
	}
	
	public virtual void  SetActiveVsFriendPanel ( bool flag  ){
		vsFriendPanelObj.SetActive(flag);
	}
	
	public virtual void  SetVsFriendName ( String name  ){
		vsFriendPanel.SetName(name);
	}
	
	public virtual void  SetVsFriendRank ( int rank  ){
		vsFriendPanel.SetRank(rank);
	}
	
	public virtual void  SetVsFriendScore ( int score  ){
		vsFriendPanel.SetScore(score);
	}
	
	public virtual void  SetVsFriendImg ( String url  ){
		StartCoroutine_Auto(vsFriendPanel.SetImg(url));	
	}
	
	//テキスト作成
	public virtual void  Combo ( int combo, int point  ){
		// combo and point travel as the x and y of one Vector2 because SendMessage carries a
		// single argument; the label receives them as floats.
		GameObject combo_label = UnityEngine.Object.Instantiate(comboLblObj) as GameObject;
		
		if(combo_label != null)
		{
			combo_label.transform.parent = gameObject.transform;
			combo_label.SendMessage("SetCombo", new Vector2(combo,point));
		}
	}
	
	public virtual void  SetPassiveShield ( bool flag  ){
		if(flag == true){
			passiveItemImg03.SetActive(true);
		}else{
			passiveItemImg03.SetActive(false);
		}			
	}
}

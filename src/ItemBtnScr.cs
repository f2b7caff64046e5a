/*
 * Drives one item-shop button whose behaviour depends on itemShopBtnType: item buttons show the
 * owned count, weapon buttons show the equipped character's weapon level, and popup buttons open
 * openPanelID. Update polls the inventories each frame and rewrites labels only when a value
 * changes. For weapons it also re-derives shopItemIndex from the equipped character, which OnClick
 * then uses. OnClick opens the level-up popup or the item info, and it advances the tutorial while
 * LogMsgPanel.IsTeaching is set.
 */
using UnityEngine;

public enum EItemShopBtnType
{
	eISB_None = -1,
	eISB_Item,
	eISB_Weapon,
	eISB_OpenPopup,
	eISB_MAX
}


[System.Serializable]
public class ItemBtn : MonoBehaviour {
	
	
	//------------------
	// 가변 외부 데이터
	//------------------
	public int shopItemIndex;
	public bool selected;
	public EUIPanel openPanelID = EUIPanel.eUIP_None;
	public EItemShopBtnType itemShopBtnType = EItemShopBtnType.eISB_None;
	public UILabel countLbl;
	public UILabel levelLbl;
	public GameObject toturial;
	public UISprite DiscountG;
	
	
	//------------------
	// 가변 내부 데이터
	//------------------
	[HideInInspector]
	public int localItemCnt;
	[HideInInspector]
	public int tempItemCnt;
	[HideInInspector]
	public int localWeaponType;
	[HideInInspector]
	public int tempWeaponType;
	
	
	//---------------------
	// MonoBehaviour 함수
	//---------------------
	public virtual void Start ()
	{
		if( itemShopBtnType.Equals(EItemShopBtnType.eISB_Item) )
		{
			// localItemCnt starts at 0, so an owned count of 0 never triggers Update's refresh;
			// this sets the matching text up front.
			countLbl.text = "0";
		}
		
		// Stored as flag_index_percent. For example, "1_18_30" shows the badge only on the button
		// whose shopItemIndex is 18, with sprite "30% off". The default "0_0_0" shows nothing.
		string currentDiscount_ = PlayerPrefs.GetString("NowDiscount", "0_0_0");
		string[] array_ = new string[3];
		array_ = currentDiscount_.Split('_');
			if(array_[0] != null && array_[0] == "1" && array_[1] == shopItemIndex.ToString())
			{
				DiscountG.gameObject.SetActive(true);
				DiscountG.spriteName = array_[2] + "% off";
			}
	}//Start()
	
	
	public virtual void Update ()
	{
		if( !HomeSceneMain.DoUpdate ()) { return; }
		
		//스킵이면.
		if( UIControl.DoSkip(5) )
		{			
			return;
		}
		
		
		if( itemShopBtnType.Equals(EItemShopBtnType.eISB_Item) )
		{
			tempItemCnt = MyInfo.gItemInventory.GetItemCnt(ShopInfo.shopItemList[shopItemIndex].mType);
			
			if( localItemCnt != tempItemCnt )
			{
				localItemCnt = tempItemCnt;
				countLbl.text = localItemCnt.ToString();
				
				//열쇠면.
				if(shopItemIndex == 18)
				{
					if( localItemCnt == 0 )
					{
						countLbl.color = new Color(1.0f, 1.0f, 1.0f);
					}
					else
					{
						countLbl.color = new Color(1.0f, 0.0f, 0.0f);
					}
				}
			}
		}
		else if( itemShopBtnType.Equals(EItemShopBtnType.eISB_Weapon) )
		{
			tempItemCnt = MyInfo.gCharInventory.GetWeaponLevel();
			
			if( localItemCnt != tempItemCnt || localWeaponType != MyInfo.gCharInventory.mEquipedCharType )
			{
				localWeaponType = MyInfo.gCharInventory.mEquipedCharType;
				localItemCnt = tempItemCnt;
				// Format "#" prints nothing for 0, so level 0 shows just "Lv. ".
				levelLbl.text = "Lv. " + localItemCnt.ToString("#");

				//Level
				if( Define.MAX_WEAPON_LEVEL <= localItemCnt )
				{
					countLbl.text = "MAX";
				}
				else
				{
					countLbl.text = string.Empty;
				}
				
				// Keeps shopItemIndex on the equipped character so a later OnClick acts on it.
				shopItemIndex = ShopInfo.GetItemShopIndex(localWeaponType);
			}
		}
	}//Update()
	
	
	
	//-------------------------
	// 가변 함수
	//-------------------------
	public virtual void Select ()
	{
	    OnClick();
		// After the button's own action, OnClick is forwarded to the UICheckbox so the checkbox
		// runs its own click handling as if tapped.
		gameObject.GetComponent(typeof(UICheckbox)).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}//Select()


	public virtual void OnClick ()
	{
		//무기 레벨업.
		if( itemShopBtnType.Equals(EItemShopBtnType.eISB_Weapon) )
		{
			// Index 0 stays locked until PlayerPrefs "CanUpGradeWeapon" equals 1. Until then, a
			// toast only asks the player to start a game and finish the tutorial.
			if( shopItemIndex == 0 && PlayerPrefs.GetInt("CanUpGradeWeapon", 0) != 1 )
			{
				toturial.SendMessage("ShowToast", "请先点击开始游戏，完成教程。");
			}
			else
			{
				//캐릭터 레벨업되게끔 한다.
				GameObject charLevelUpPopup = UIControl.GetUIGameObject(20);
				CharLevelUpPanel charLevelUpPanelUI = charLevelUpPopup.GetComponent<CharLevelUpPanel>();
				int charShopIndex = ShopInfo.GetCharShopIndex( MyInfo.gCharInventory.GetEquipedItem() );
			    charLevelUpPanelUI.SetInfo( charShopIndex );
				UIControl.OpenPopupPanel(EUIPanel.eUIP_CharLevelUpPanel);
				
				ShowItemInfo ();
				
				 if (toturial != null &&  LogMsgPanel.IsTeaching == true)
	            	{
						toturial.SendMessage("GotoTutorial", 22);
						// During teaching, after the jump to tutorial step 22, money equal to
						// mWeaponPrice[1].mPriceMoney of the equipped character is added.
						MyInfo.gUserInfo.AddMoney(ShopInfo.shopCharList [charShopIndex].mWeaponPrice [1].mPriceMoney);
						//무료로 업그레이드
					}
			}
		}
		else if( itemShopBtnType.Equals(EItemShopBtnType.eISB_OpenPopup) )
		{
			UIControl.OpenPopupPanel(openPanelID);
		}
		//기타 보유 아이템.
		else
		{			
			ShowItemInfo ();
			if (toturial != null &&  LogMsgPanel.IsTeaching == true &&  shopItemIndex == 11){
				toturial.SendMessage("GotoTutorial", 30);
			}
			if (toturial != null &&  LogMsgPanel.IsTeaching == true &&  shopItemIndex == 12){
				toturial.SendMessage("GotoTutorial", 34);
			}
		}
	}//OnClick()
	
	
	public virtual void ShowItemInfo()
	{
		GameObject inforPanelObj = GameObject.Find("ItemShopPanel/InforPanel");
		
		if (null != inforPanelObj)
		{
			InforPanel inforPanel = (InforPanel)inforPanelObj.GetComponent(typeof(InforPanel));
			
			// The second argument to SetItemInfo is true only for index 18. If the panel path is
			// not found, nothing is shown.
			if (shopItemIndex != 18)
			{
				inforPanel.SetItemInfo(shopItemIndex, false);
			}
			else
			{
				inforPanel.SetItemInfo(shopItemIndex, true);
			}
		}
	}//ShowItemInfo()
}

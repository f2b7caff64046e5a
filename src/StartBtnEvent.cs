/*
 * Handles the main start button for a normal game. In the item shop it starts the game when coins
 * allow and otherwise opens the coin purchase popup; elsewhere it opens the item shop. The offline
 * start path also deducts a coin, rolls a discount offer, may grant a gift item and advances the
 * tutorial through PlayerPrefs flags. The shop-opening path steers the tutorial and initializes
 * the mission detail popup.
 */
using UnityEngine;

[System.Serializable]
public class StartBtnEvent : MonoBehaviour {
	[HideInInspector]
	public PacketProcess		packetProcess;
    
    public GameObject toturial;
	public UITexture			userImg;

	// Use this for initialization
	public virtual void Awake (){
		packetProcess = GameObject.FindObjectOfType( typeof(PacketProcess) ) as PacketProcess;
	} // end Awake

    public virtual void GiftBoxGiven() {
        // The int Range gives 0..99, so 11..99 grants the item, an 89% chance. The stored count
        // under ItemCnt18 goes up by one and is set for shop item 18's type.
        if( Random.Range( 0, 100 ) > 10 ) {
           int itemCount = PlayerPrefs.GetInt( "ItemCnt" + 18) + 1;
           MyInfo.gItemInventory.SetItem( ShopInfo.shopItemList[18].mType, itemCount );
        }
    } // end GiftBoxGiven

    public virtual void SetDisCount() {
		string check = "0";
		string character = "0";
		string discount = "0";
		//random
		if( Random.Range( 0, 100 ) > 50 ) {
			check = "1"; 
			// Range(11,18) yields 11..17 and the loop rerolls 16, so the character is one of 11 to
			// 15 or 17.
			character = int.Parse(UnityEngine.Random.Range(11, 18).ToString()).ToString();
			while(character=="16")
				character = int.Parse(UnityEngine.Random.Range(11, 18).ToString()).ToString();
			float random_value = UnityEngine.Random.Range(0, 100);
			// Float roll tiers: below 4 gives 50, below 10 gives 60, below 20 gives 70, below 50
			// gives 80, and the rest give 90.
			if(random_value < 4)
				discount = "50";
			else if(random_value < 10)
				discount = "60";
			else if(random_value < 20)
				discount = "70";
			else if(random_value < 50)
				discount = "80";
			else
				discount = "90";
		}
		// Stored as check_character_discount, e.g. 1_13_80.
		PlayerPrefs.SetString("NowDiscount", check + "_" + character + "_" + discount);	
	} // end SetDisCount	

	public virtual void OnClick (){
        MyInfo.gGameMode    = eGameMode.eGM_Normal;
        
		if( EUIState.eUIS_ItemShop.Equals( UIControl.GetUIState() ) ) {
			if( Define.USE_COIN_BY_GAME <= MyInfo.gUserInfo.GetCoin() ) {
                if( MyInfo.gUseNetwork == true )
                    packetProcess.send_CS_R_START_GAME( Define.USE_COIN_BY_GAME );
                else {
                    UIControl.OnPacketEvent( "OnGameStart" );
					MyInfo.gUserInfo.SubtractCoin(1); // 코인 마이너스 !!!!! 
                    
					SetDisCount(); // 할인상품 설정
                    
					// The gift roll happens only once FirstTeach has reached 2.
					if( PlayerPrefs.GetInt( "FirstTeach" ) == 2 ) {
					   GiftBoxGiven();
                    }
               
                    string[] names = new string[2];
                    names[0] = "GameStart";
                    names[1] = "UserStart";
                    if( toturial != null )
                        toturial.SendMessage("OnEvent",names);
                    
                    // Runs after OnEvent has been sent; a FirstTeach of 1 is advanced to 2 and the
                    // tutorial receives GotoTutorial with 38.
                    if( toturial != null && PlayerPrefs.GetInt("FirstTeach",0) == 1 ) {
                        PlayerPrefs.SetInt( "FirstTeach", 2 );
                        toturial.SendMessage( "GotoTutorial" , 38);
                    }
                }
            }
            else {
                OnLinkYes();
            }
		}
		else {
			UIControl.OpenUIScene( EUIState.eUIS_ItemShop );
             // A NeedTeach of 2 with weapon level 25 or more marks the tutorial steps done and
             // allows purchase; a lower level sends GotoTutorial with 20 instead.
             if( toturial != null && PlayerPrefs.GetInt( "NeedTeach" ) == 2 ) {
                if( MyInfo.gCharInventory.GetWeaponLevel() >= 25 ) {
                     PlayerPrefs.SetInt( "NeedTeach", 3 );
                     PlayerPrefs.SetInt( "FirstTeach", 2 );
                     PlayerPrefs.SetInt( "CanPurchase", 1 );
                     toturial.SendMessage( "IsTutorial", SendMessageOptions.DontRequireReceiver );
                } 
                else {
                     toturial.SendMessage( "GotoTutorial" ,20);
                }

            }
			// A FirstTeach missing or 0 sends the tutorial to 28.
			if( toturial != null && PlayerPrefs.GetInt("FirstTeach",0) == 0 ) {
							toturial.SendMessage( "GotoTutorial" ,28);
			}
			
			// Sends the three stored mission numbers in turn to the same panel, each defaulting to
			// 0.
			GameObject popupPane 	= GameObject.Find( "MissionDetailPanel" );
			popupPane.SendMessage( "InitPopupPanel", PlayerPrefs.GetInt("MissionDistanceNumber",0), SendMessageOptions.DontRequireReceiver );
			popupPane.SendMessage( "InitPopupPanel", PlayerPrefs.GetInt("MissionBoosNumber",0), SendMessageOptions.DontRequireReceiver );
			popupPane.SendMessage( "InitPopupPanel", PlayerPrefs.GetInt("MissionItemNumber",0), SendMessageOptions.DontRequireReceiver );
		}
	} // end OnClick

	public virtual void OnLinkYes(){
		UIControl.CloseAllPopupPanel();
		
		UIControl.OpenPopupPanel(EUIPanel.eUIP_CoinPurchase);
	} // end OnLinkYes
	
	public virtual void OnEnable (){
		if( eGameMode.eGM_Versus.Equals( MyInfo.gGameMode ) )
		{
            userImg.mainTexture = MyInfo.gVersusFriendInfo.mProfileTex;
		}
    } // end OnEnable
}

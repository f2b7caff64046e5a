/*
 * Start button for a versus match. Outside the item shop it opens the shop. Inside the shop it
 * starts the game if the user has enough coins, and otherwise opens the coin purchase popup. When
 * enabled in versus mode it shows the friend's profile texture.
 */
using UnityEngine;

[System.Serializable]
public class MenuButtonPaneVersusStartBtn : MonoBehaviour {
	[HideInInspector]
	public PacketProcess		packetProcess;

	public UITexture			userImg;

	// Use this for initialization
	public virtual void Awake (){
		packetProcess = GameObject.FindObjectOfType( typeof(PacketProcess) ) as PacketProcess;
	} // end Awake

	public virtual void OnClick (){
		if( EUIState.eUIS_ItemShop.Equals( UIControl.GetUIState() ) )
		{
			if( Define.USE_COIN_BY_GAME <= MyInfo.gUserInfo.GetCoin() ) {
                // Online, the server start request carries the coin cost; offline, the game start
                // event fires locally.
                if( MyInfo.gUseNetwork == true )
                    packetProcess.send_CS_R_START_GAME( Define.USE_COIN_BY_GAME );
                else
                    UIControl.OnPacketEvent( "OnGameStart" );
            }
            else {
                OnLinkYes();
            }
		}
		else {
			UIControl.OpenUIScene(EUIState.eUIS_ItemShop);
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

/*
 * A static front end over one UIState component: Start looks it up and opens the starting screen,
 * and the other statics all go through UIScript, so Start must have run first. Popup openers check
 * the panel's state in gUIPanelInfo, send setup messages to the panel object, then issue the open
 * command. Closers and broadcasters walk panel ids the same way. RestartHomeScene resets login
 * flags, disconnects and reloads the home scene at the title screen.
 */
using UnityEngine;


[System.SerializableAttribute]
public class UIControl : MonoBehaviour {
	public static EUIState StartUIState = EUIState.eUIS_Title;
	
	public GameObject UIStateObj;
	
	public static UIState UIScript;
	
	/// <summary>
	/// Adapts a System.Action to the Boo ICallable the popup stores; the parameterless form falls
	/// back to PopupDlg.OnDefaultOk, and Call ignores its arguments and returns null.
	/// </summary>
	private sealed class DefaultOkCallable : Boo.Lang.ICallable {
		private readonly System.Action action = PopupDlg.OnDefaultOk;
		public DefaultOkCallable() {}
		public DefaultOkCallable(System.Action action) { this.action = action; }
		public object Call(object[] args) {
			action();
			return null;
		}
	}
	
	public virtual void Start() {
		UIScript = (UIState)UIStateObj.GetComponent(typeof(UIState));
		
		UIScript.SetUIState(StartUIState);
	}
	
	public static void OpenUIScene(int state) {
		UIScript.SetUIState((EUIState)state);
	}
	public static void OpenUIScene(EUIState state) {
		UIScript.SetUIState(state);
	}
	
	public static bool OpenPopupPanelNew(EUIPanel panelID) {
		// A panel already open as a popup is left alone, and false tells the caller nothing was
		// opened.
		if( UIScript.gUIPanelInfo[(int)panelID].mState.Equals(EUIPanelState.eUIPS_Popup) )
			return false;
		
		UIScript.ExecuteUICmd(panelID ,EUIPanelCmd.eUIPC_OpenPopup);
		return true;
	}
	
	public static bool OpenPopupPanelPresent(EUIPanel panelID) {
		if( UIScript.gUIPanelInfo[(int)panelID].mState.Equals(EUIPanelState.eUIPS_Popup) )
			return false;
		
		GameObject go = UIScript.GetPanelIDToPanelObj((int)panelID);
		if( null != go )
			go.SendMessage("SendPresent",SendMessageOptions.DontRequireReceiver);

		UIScript.ExecuteUICmd(panelID ,EUIPanelCmd.eUIPC_OpenPopup);
		return true;
	}
	
	public static bool OpenPopupPanel(EUIPanel panelID) {
		// Opens with placeholder text, no buttons, and the default OK handler for both answers.
		return OpenPopupPanel(panelID, "no message", EPopupDlgBtnType.ePBT_None
				, new DefaultOkCallable(), new DefaultOkCallable());
	}
	
	public static bool OpenPopupPanel(EUIPanel panelID, object param) {
		if( UIScript.gUIPanelInfo[(int)panelID].mState.Equals(EUIPanelState.eUIPS_Popup) )
			return false;
		
		GameObject go = UIScript.GetPanelIDToPanelObj((int)panelID);
		if( null != go )
			go.SendMessage("InitPopupPanel", param, SendMessageOptions.DontRequireReceiver);

		UIScript.ExecuteUICmd(panelID ,EUIPanelCmd.eUIPC_OpenPopup);
		return true;
	}
	
	// Callers hand methods or (o,p) lambdas; both are wrapped as the callables the popup keeps.
	public static bool OpenPopupPanel(EUIPanel panelID, string msg, EPopupDlgBtnType btnType
			, System.Action yesFunction, System.Action noFunction) {
		return OpenPopupPanel(panelID, msg, btnType, new DefaultOkCallable(yesFunction), new DefaultOkCallable(noFunction));
	}
	public static bool OpenPopupPanel(EUIPanel panelID, string msg, EPopupDlgBtnType btnType
			, System.Action<object, object> yesFunction, System.Action<object, object> noFunction) {
		// The two-argument delegates get null for both arguments when an answer arrives.
		return OpenPopupPanel(panelID, msg, btnType, () => yesFunction(null, null), () => noFunction(null, null));
	}
	
	public static bool OpenPopupPanel(EUIPanel panelID, string msg, EPopupDlgBtnType btnType
			, Boo.Lang.ICallable yesFunction, Boo.Lang.ICallable noFunction) {
		if( UIScript.gUIPanelInfo[(int)panelID].mState.Equals(EUIPanelState.eUIPS_Popup) )
			return false;
		
		GameObject go = UIScript.GetPanelIDToPanelObj((int)panelID);
		if( null != go ) {
	 		// Messages go out in this order so the panel has its text, buttons and handlers before
	 		// InitPopupPanel runs; a panel without a matching receiver ignores a message.
	 		go.SendMessage("SetMsg", msg, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("SetBtnType", btnType, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("SetYesFunction", yesFunction, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("SetNoFunction", noFunction, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("InitPopupPanel", 0, SendMessageOptions.DontRequireReceiver);
		}

		UIScript.ExecuteUICmd(panelID ,EUIPanelCmd.eUIPC_OpenPopup);
		return true;
	}

	public static void ClosePopupPanel(EUIPanel panelID) {
		// Only a panel already off is skipped, so a panel that is on or popped up gets the close
		// command.
		if( UIScript.gUIPanelInfo[(int)panelID].mState.Equals(EUIPanelState.eUIPS_Off) )
			return;
		UIScript.ExecuteUICmd(panelID ,EUIPanelCmd.eUIPC_ClosePopup);
	}
	
	public static void CloseAllPopupPanel() {
		// Panel ids run 0 to eUIP_Cnt - 1 and index gUIPanelInfo directly.
		for(int i = 0 ;i < (int)EUIPanel.eUIP_Cnt ;++i) {
			if(UIScript.gUIPanelInfo[i].mState.Equals(EUIPanelState.eUIPS_Popup))
				UIScript.ExecuteUICmd((EUIPanel)i ,EUIPanelCmd.eUIPC_ClosePopup);
		}
	}
	
	public static EUIState GetUIState() {
		return UIScript.g_UIState;
	}
	
	public static EUIPanelState GetPanelState(int panelID) {
		return UIScript.gUIPanelInfo[panelID].mState;
	}
	
	public static bool DoSkip(int panelID) {
		// True means the panel is neither on nor popped up, so work for it can be skipped.
		if( UIScript.gUIPanelInfo[panelID].mState.Equals(EUIPanelState.eUIPS_On) || UIScript.gUIPanelInfo[panelID].mState.Equals(EUIPanelState.eUIPS_Popup) )
			return false;
		return true;
	}
	
	public static GameObject GetUIGameObject(int panelID) {
		return UIScript.GetPanelIDToPanelObj(panelID);
	}
	
	public static int GetPopupCnt() {
		return UIScript.popupCnt;
	}

	public static void OnLinkCash() {
		OpenPopupPanel(EUIPanel.eUIP_CashPurchase);
	}
	
	public static void OnLinkMoney() {
		OpenPopupPanel(EUIPanel.eUIP_MoneyPurchase);
	}
	
	public static void OnLinkCoin() {
		OpenPopupPanel(EUIPanel.eUIP_CoinPurchase);
	}
	
	public static void ProgressOn(int lifeTimeSecond) {
		// The lifetime is set on the ProgressPanel before the on command; if the progress panel
		// object is missing, nothing is shown.
		GameObject go = UIScript.GetPanelIDToPanelObj((int)EUIPanel.eUIP_Progress);
		if(null != go) {
			ProgressPanel panel = go.GetComponent<ProgressPanel>();
			panel.SetLifeTime(lifeTimeSecond);
		
			UIScript.ExecuteUICmd(EUIPanel.eUIP_Progress, EUIPanelCmd.eUIPC_ProgressOn);
		}
	}
	
	public static void ProgressOff() {
		UIScript.ExecuteUICmd(EUIPanel.eUIP_Progress, EUIPanelCmd.eUIPC_ProgressOff);
	}
	
	/// <summary>
	/// Sends the named message to each panel that is on or popped up; panels lacking that method
	/// pass it over.
	/// </summary>
	public static void OnPacketEvent(string eventString) {
		GameObject go;
		for(int i = 0 ;i < (int)EUIPanel.eUIP_Cnt ;++i) {
			if(UIScript.gUIPanelInfo[i].mState.Equals(EUIPanelState.eUIPS_On) || UIScript.gUIPanelInfo[i].mState.Equals(EUIPanelState.eUIPS_Popup)) {
		 		go = UIScript.GetPanelIDToPanelObj(i);
				if( null != go )
					go.SendMessage(eventString, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public static void OnPacketEvent(string eventString, object param) {
		GameObject go;
		for(int i = 0 ;i < (int)EUIPanel.eUIP_Cnt ;++i) {
			if(UIScript.gUIPanelInfo[i].mState.Equals(EUIPanelState.eUIPS_On) || UIScript.gUIPanelInfo[i].mState.Equals(EUIPanelState.eUIPS_Popup)) {
		 		go = UIScript.GetPanelIDToPanelObj(i);
				if( null != go )
					go.SendMessage(eventString, param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public static void RestartHomeScene() {
		// Flags are reset and the network dropped before the scene load; StartUIState is static
		// and outlives the load, so a UIControl starting in the new scene opens the title screen.
		MyInfo.gbInitGame = false;
		if( false == MyInfo.gUseNetwork )
			MyInfo.gbInitWithoutNetwork = false;
		MyInfo.gbFirstLogin = true;
		MyInfo.gNetworkProxy.Disconnect();
        HomeSceneMain.SetNextLoginState(ELoginState.eLS_TouchWait);
        StartUIState = EUIState.eUIS_Title;
        OpenUIScene(EUIState.eUIS_Title);
		
		Application.LoadLevel("HomeScene");
	}
}

/*
 * Sends login, friend list, messaging, purchase and review requests either to the Java bridge or,
 * when the matching MyInfo flag is off, to a local fallback that advances the login state or
 * applies the result directly. Each Req method starts a request. Its Res counterpart parses a JSON
 * string, reads "status" (-99999 when absent) and acts only on the values it checks. A friend list
 * arrives as a Clear call, then Add calls, then EndKakaoFriend.
 */
#pragma warning disable 0108
#pragma warning disable 1591
using System;
using UnityEngine;

[Serializable]
public class PlatformBridge : UnityEngine.MonoBehaviour {

	[HideInInspector]
	public AndroidBridge ABridge;
	[HideInInspector]
	public IOSBridge IBridge;
	/// <summary>
	/// EndKakaoFriend sends the rank-list refresh to this object, or advances the login flow when
	/// it is null. Every ReqGetKakaoFriendList call overwrites it, including with null.
	/// </summary>
	[HideInInspector]
	public UnityEngine.GameObject resultNotifyObj;
	
	public PlatformBridge() {
	}
	
	public virtual void Awake() {
		MyInfo.gPlatformBridge = this;
		this.Init();
	}
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
	}
	
	/// <summary>
	/// ABridge is created only when Kakao or IAP is enabled. Every later use of it sits behind one
	/// of those flags, so with both off it stays null.
	/// </summary>
	public virtual void Init() {
		if ((MyInfo.gUseKakao || MyInfo.gUseIAP))
		{
			this.ABridge = new AndroidBridge();
			this.ABridge.Init();
		}
	}
	
	public virtual void ReqGetGateInfo() {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.Call("ReqGetGateInfo");
		}
		else
		{
			// Without Kakao the gate lookup is skipped, and the flow moves to the same state a
			// successful ResGetGateInfo sets.
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoadPlatformUserInfo);
		}
	}
	
	/// <summary>
	/// Any status other than 0 leaves the login state unchanged. Missing "ip" or "port" keys fall
	/// back to the built-in defaults.
	/// </summary>
	public virtual void ResGetGateInfo(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((status == 0))
		{
			MyInfo.gLoginServerIP = obj.GetString("ip", "203.0.113.10");
			MyInfo.gLoginServerPort = obj.GetInt32("port", 10001);
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoadPlatformUserInfo);
		}
	}
	
	public virtual void ReqGetKakaoUserInfo() {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.Call("ReqGetKakaoUserInfo");
		}
		else
		{
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoadPlatformFriendInfo);
		}
	}
	
	public virtual void ResGetKakaoUserInfo(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		// Status 0 and status 10 both count as success. Any other value, including a missing
		// status, sends the flow back to platform login.
		if (((0 == status) || (10 == status)))
		{
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoadPlatformFriendInfo);
			MyInfo.gUserInfo.mPlatformUserID = obj.GetInt64("user_id", -99999);
			MyInfo.gUserInfo.mPlatformNickname = obj.GetString("nickname", "unknown");
			MyInfo.gUserInfo.mProfileImageUrl = obj.GetString("profile_image_url", "unknown");
			MyInfo.gUserInfo.mKakaoMsgBlocked = obj.GetBool("message_blocked", false);
		}
		else
		{
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoginPlatform);
		}
	}
	
	public virtual void ReqLoginKakao() {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.Call("ReqLoginKakao");
		}
		else
		{
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_TouchWait);
		}
	}
	
	public virtual void ResLoginKakao(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoadPlatformUserInfo);
		}
	}
	
	public virtual void ReqLogoutKakao() {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.Call("ReqLogoutKakao");
		}
		else
		{
			// Without Kakao the logout is local: the scene restarts at once and the progress
			// overlay is cleared.
			HomeSceneMain.RestartScene();
			UIControl.ProgressOff();
		}
	}
	
	public virtual void ResLogoutKakao(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
			HomeSceneMain.RestartScene();
		}
	}
	
	public virtual void ReqGetKakaoFriendList(UnityEngine.GameObject notifyObj) {
		this.resultNotifyObj = notifyObj;
		if (MyInfo.gUseKakao)
		{
			// ResGetKakaoFriendList or EndKakaoFriend closes the progress overlay opened here.
			UIControl.ProgressOn(0);
			this.ABridge.Call("ReqGetKakaoFriendList");
		}
		else
		{
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_LoginPlatform);
		}
	}
	
	public virtual void ResGetKakaoFriendList(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
		}
		UIControl.ProgressOff();
	}
	
	public virtual void ClearKakaoAppFriend(string result) {
		MyInfo.gKakaoAppFriendList.Clear();
	}
	
	/// <summary>
	/// Builds one friend entry from JSON, with missing keys taking the shown defaults. An entry is
	/// kept only when its user_id, truncated to int, is nonzero, so a missing user_id (-99999) is
	/// still added.
	/// </summary>
	public virtual void AddKakaoAppFriend(string result) {
		JSONObject obj = new JSONObject(result);
		var info = new KakaoFriendInfo();
		info.user_id = obj.GetInt64("user_id", -99999);
		info.nickname = obj.GetString("nickname", "unknown");
		info.profile_image_url = obj.GetString("profile_image_url", string.Empty);
		info.friend_nickname = obj.GetString("friend_nickname", string.Empty);
		info.message_blocked = obj.GetBool("message_blocked", false);
		if (((int)info.user_id != 0))
		{
			MyInfo.gKakaoAppFriendList.Add(info);
		}
	}
	
	public virtual void ClearKakaoFriend(string result) {
		MyInfo.gKakaoFriendList.Clear();
	}
	
	public virtual void AddKakaoFriend(string result) {
		JSONObject obj = new JSONObject(result);
		var info = new KakaoFriendInfo();
		info.user_id = obj.GetInt64("user_id", -99999);
		info.nickname = obj.GetString("nickname", "unknown");
		info.profile_image_url = obj.GetString("profile_image_url", string.Empty);
		info.friend_nickname = obj.GetString("friend_nickname", string.Empty);
		info.message_blocked = obj.GetBool("message_blocked", false);
		if (((int)info.user_id != 0))
		{
			MyInfo.gKakaoFriendList.Add(info);
		}
	}
	
	/// <summary>
	/// Closes the friend-list sequence. With a notify object, it is told to refresh its rank list,
	/// and a missing receiver is tolerated. With none, the login flow moves to touch-wait.
	/// </summary>
	public virtual void EndKakaoFriend(string result) {
		if ((null != this.resultNotifyObj))
		{
			this.resultNotifyObj.SendMessage("OnUpdateRankList", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			HomeSceneMain.SetNextLoginState(ELoginState.eLS_TouchWait);
		}
		UIControl.ProgressOff();
	}
	
	public virtual void ReqKakaoSendMessageForFriend(long platformUserID) {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.CallParams("ReqKakaoSendMessageForFriend", platformUserID);
		}
	}
	
	public virtual void ResKakaoSendMessageForFriend(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		// On status 0 the server is sent a message packet. Otherwise the UI gets the
		// OnSendMessageForFriendFailed event with the user_id from the reply, or -1 when that key
		// is absent.
		if ((0 == status))
		{
			MyInfo.gPacketProcess.send_CS_R_SEND_MESSAGE(0, ((byte)(1)));
		}
		else
		{
			long platformUserID = obj.GetInt64("user_id", -1);
			UIControl.OnPacketEvent("OnSendMessageForFriendFailed", platformUserID);
		}
	}
	
	public virtual void ReqKakaoSendMessageForAppFriend(long platformUserID) {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.CallParams("ReqKakaoSendMessageForAppFriend", platformUserID);
		}
		else
		{
			UIControl.OnPacketEvent("OnSendMessageForAppFriend", platformUserID);
		}
	}
	
	public virtual void ResKakaoSendMessageForAppFriend(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
		}
	}
	
	public virtual void ReqKakaoSendMessage(long platformUserID, int msgType, int param01, int param02) {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.CallParams("ReqKakaoSendMessage", platformUserID, msgType, param01, param02);
		}
	}
	
	public virtual void ResKakaoSendMessage(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
		}
	}
	
	/// <summary>
	/// With IAP on, the purchase goes to Java and completes in ResIAP. Otherwise it completes at
	/// once: with networking, a buy packet carries the count and price at buyIndex with transaction
	/// ID 0; without networking, the count is added to cash locally.
	/// </summary>
	public virtual void ReqIAP(int buyIndex) {
		if (MyInfo.gUseIAP)
		{
			UIControl.ProgressOn(0);
			this.ABridge.CallParams("ReqIAP", buyIndex);
		}
		else
		{
			if (MyInfo.gUseNetwork) {
				MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(0, ((byte)(3)), (int)ShopInfo.shopCashPriceList[buyIndex].GetCnt(), 0, 0, ShopInfo.shopCashPriceList[buyIndex].GetPrice(), 0);
			} else { 
				MyInfo.gUserInfo.AddCash((int)ShopInfo.shopCashPriceList[buyIndex].GetCnt());
			}
		}
	}
	
	public virtual void ResIAP(string result) {
		// The overlay from ReqIAP is cleared first, so it closes whatever the status turns out to
		// be.
		UIControl.ProgressOff();
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
			int buyIndex = obj.GetInt32("buyIndex", -1);
			int transactionId = obj.GetInt32("tid", 0);
			// Out-of-range indexes, including -1 for a missing key, are ignored. For example, with
			// five price entries, 0 to 4 are accepted and 5 is dropped.
			if (((0 <= buyIndex) 
						&& (buyIndex < ShopInfo.shopCashPriceList.Length)))
			{
				if (MyInfo.gUseNetwork)
				{
					// Sends the same packet as the local path in ReqIAP, but uses the reply's
					// "tid" as the transaction ID (0 when absent).
					MyInfo.gPacketProcess.send_CS_R_BUY_ITEM(0, ((byte)(3)), (int)ShopInfo.shopCashPriceList[buyIndex].GetCnt(), 0, 0, ShopInfo.shopCashPriceList[buyIndex].GetPrice(), transactionId);
				} 
				else 
				{
					MyInfo.gUserInfo.AddCash((int)ShopInfo.shopCashPriceList[buyIndex].GetCnt());
				}
			}
		}
	}
	
	public virtual void ReqUnregisterKakao() {
		if (MyInfo.gUseKakao)
		{
			this.ABridge.Call("ReqUnregisterKakao");
		}
	}
	
	public virtual void ResUnregisterKakao(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
		}
	}
	
	public virtual void ReqReview() {
		// Shows a yes/no popup in which yes runs OnReviewYes and the other button runs the popup's
		// default handler.
		UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, "评论将获得奖励?", EPopupDlgBtnType.ePBT_YesNo, new CallableAction(this.OnReviewYes), new CallableAction(PopupDlg.OnDefaultOk));
	}
	
	public virtual void ResReview(string result) {
		JSONObject obj = new JSONObject(result);
		int status = obj.GetInt32("status", -99999);
		if ((0 == status))
		{
		}
	}
	
	/// <summary>
	/// Opens the app's store page and requests the review reward straight away, without waiting for
	/// any confirmation.
	/// </summary>
	public virtual void OnReviewYes() {
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.galmezo.dorothy");
		MyInfo.gPacketProcess.send_CS_R_GET_REVIEW_REWARD();
	}
	
	public virtual void Main() {
	}
	
	/// <summary>
	/// Adapts a plain Action to Boo's ICallable so it can serve as a popup callback. It ignores the
	/// arguments and returns null.
	/// </summary>
	private sealed class CallableAction : Boo.Lang.ICallable {
		
		private readonly Action action;
		
		public CallableAction(Action action) {
			this.action = action;
		}
		
		public object Call(object[] args) {
			this.action();
			return null;
		}
	}
}

/*
 * Forwards requests to a scene object named KTControl through SendMessage, credits currency to the
 * shared user info, and fills the shared rank list from the RankList preference. Start must run
 * first to find KTControl; if it is absent, both sends are skipped. SetRankListOffline appends to
 * the list and never clears it; only ClearRankInfoList empties it.
 */
using UnityEngine;

[System.Serializable]
public class OpenKTPlay : MonoBehaviour {
	
	private GameObject talkingdata;
	public GameObject pointSprite;

	// Use this for initialization
	public virtual void Start (){
		// KTControl is looked up only once, so one created later is never found and OnClick does
		// nothing.
		talkingdata = GameObject.Find("KTControl");	
		if(talkingdata != null)
			talkingdata.SendMessage("RequestRankList",SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	public virtual void Update (){
	
	}
	
	public virtual void OnClick()
	{
		if(talkingdata != null)
			talkingdata.SendMessage("OpenKT",SendMessageOptions.DontRequireReceiver);

	}

	public virtual void ShowPointSprite(bool flag)
	{
		pointSprite.SetActive(flag);
	}

	public virtual void AwardCash(int num)
	{
		MyInfo.gUserInfo.AddCash(num);
		Debug.Log("发放钻石");
	}
	
	public virtual void AwardMoney(int num)
	{
		MyInfo.gUserInfo.AddMoney(num);
		Debug.Log("发放金币");
	}
	
	public virtual void ClearRankInfoList()
	{
		MyInfo.gNetworkRankInfoList.Clear();
	}

	public virtual void SetRankListOffline()
	{
		if(PlayerPrefs.HasKey("RankList")){
			string[] aPrefsStringArray = PlayerPrefsX.GetUnicodeStringArray("RankList");
			
			for (int a = 0; a < aPrefsStringArray.Length; a += 1)
			{
				// Each entry splits on ';' into nickname, image URL and best record; fewer than
				// three fields throws.
				string[] sRankInfo = aPrefsStringArray[a].Split(";"[0]);
				RankInfo rRankInfoListElement = new RankInfo();
				rRankInfoListElement.mNickname = ((string)(sRankInfo[0]));
				// An empty image field gets a default profile URL.
				if(sRankInfo[1] == string.Empty)
					sRankInfo[1] = "http://profiles.example/user1.png";

				rRankInfoListElement.mProfileImageUrl = ((string)(sRankInfo[1]));
				rRankInfoListElement.mBestRecord = CommonTools.TranStringToInt(((string)(sRankInfo[2])));
				// Fields the stored string lacks get the same constants in every entry.
				rRankInfoListElement.mUserID = 2;
				rRankInfoListElement.mLevel = 2;
				rRankInfoListElement.mFriendNickname = "nickname";
				rRankInfoListElement.mMsgBlocked = true;
				rRankInfoListElement.mPlatformUserID = 2;
				MyInfo.gNetworkRankInfoList.Add(rRankInfoListElement);
			} 
		}
	}
}

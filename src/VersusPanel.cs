/*
 * Fills the result panel after a match against a friend. It reads the friend's name and picture
 * from MyInfo.gVersusFriendInfo and the earned experience and money from
 * MyInfo.gUpdateGameResultInfo.
 */
using UnityEngine;

[System.Serializable]
public class VersusPanel : MonoBehaviour
{
	public UILabel friendNameLbl = null;
	public UITexture friendTex = null;
	public UISprite titleSpr = null;
	public UISprite winSpr = null;
	public UILabel expLbl = null;
	public UILabel moneyLbl = null;
	public UILabel bonusMoneyLbl = null;
	public UILabel totalMoneyLbl = null;
	public GameObject boastBtn = null;
	public GameObject okBtn = null;
	
	public void OnFadeIn()
	{
		// A friend win count of at least one selects the win title, shows the win sprite and boast
		// button, and moves OK to x 90. Otherwise the boast button is hidden and OK returns to x
		// 0.
		if(1 <= MyInfo.gUpdateGameResultInfo.mFriendWinCnt)
		{
			titleSpr.spriteName = "ImgFont20";
			winSpr.enabled = true;
			boastBtn.SetActive(true);
			
			int xPos = 90;
			Vector3 tempPos = okBtn.transform.localPosition;
			okBtn.transform.localPosition = tempPos = new Vector3(xPos, tempPos.y, tempPos.z);
		}
		else
		{
			titleSpr.spriteName = "ImgFont21";
			winSpr.enabled = false;
			boastBtn.SetActive(false);
			
			int xPos = 0;
			Vector3 tempPos = okBtn.transform.localPosition;
			okBtn.transform.localPosition = tempPos = new Vector3(xPos, tempPos.y, tempPos.z);
		}
		
		friendNameLbl.text = MyInfo.gVersusFriendInfo.mNickname;
		friendTex.mainTexture = MyInfo.gVersusFriendInfo.mProfileTex;
		expLbl.text = MyInfo.gUpdateGameResultInfo.mExp.ToString("#0")+" P";
		moneyLbl.text = MyInfo.gUpdateGameResultInfo.mMoney.ToString("#0");
		// The bonus always reads 0, so the total shows the same earned money.
		bonusMoneyLbl.text = "0";
		totalMoneyLbl.text = MyInfo.gUpdateGameResultInfo.mMoney.ToString("#0");
	}
}

/*
 * Displays one entry of the weekly ranking list. SetMyInfo fills the player's own bar with text
 * and IDs. SetInfo also picks special sprites for the top three and starts loading the profile
 * picture; once the picture arrives, Update shrinks the blind overlay to reveal it.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeekPanelRankBar : MonoBehaviour
{
	public UISprite backImg = null;
	public UISprite rankImg = null;
	public UILabel rankLbl = null;
	public UITexture userImg = null;
	public UIFilledSprite blindImgSpr = null;
	public UILabel nameLbl = null;
	public UILabel levelLbl = null;
	public UILabel bestRecordLbl = null;
	public bool isCompleted = false;
	public long localPlatformUserID = 0;
	public long localUserID = 0;
	public string localProfileImageUrl = string.Empty;

	public void Awake ()
	{
		userImg.enabled = false;
		isCompleted = false;
	}
	
	
	/// <summary>
	/// Unlike SetInfo, this starts no picture load and leaves the rank sprites unchanged.
	/// </summary>
	public void SetMyInfo(int rank, string userPictureUrl, string userName,
						int level, int bestRecord, int charType,
						long platformUserID, long userID)
	{
		rankLbl.text = rank.ToString("#0");
		nameLbl.text = userName;
		levelLbl.text = level.ToString("Lv #0");
		bestRecordLbl.text = bestRecord.ToString("#0");
		localPlatformUserID = platformUserID;
		localUserID = userID;
	}
	
	public void SetInfo(int rank, string userPictureUrl, string userName,
						int level, int bestRecord, int charType,
						long platformUserID, long userID)
	{
		// Ranks 1 to 3 get their own background and icon; other ranks keep the prefab's sprites.
		if(1 == rank)
		{
			backImg.spriteName = "BackImg52";
			rankImg.spriteName = "Icon22";
		}
		else if(2 == rank)
		{
			backImg.spriteName = "BackImg53";
			rankImg.spriteName = "Icon23";
		}
		else if(3 == rank)
		{
			backImg.spriteName = "BackImg54";
			rankImg.spriteName = "Icon24";
		}
		rankLbl.text = rank.ToString("#0");
		
		nameLbl.text = userName;
		levelLbl.text = level.ToString("Lv #0");
		bestRecordLbl.text = bestRecord.ToString("#0");
		localPlatformUserID = platformUserID;
		localUserID = userID;
		
		// The coroutine runs on this component, so the bar's object must be active when SetInfo is
		// called.
		StartCoroutine(LoadWWWImage(userPictureUrl));
	}
	
	
	
	public IEnumerator LoadWWWImage(string url)
	{
		// An empty URL leaves isCompleted false, so the overlay is never cleared.
		if(url.Length == 0) yield break;
	 	WWW www = new WWW(url);
	 	yield return www;
	 
	 	userImg.mainTexture = www.texture;
	 	userImg.enabled = true;
		
		isCompleted = true;
	}
	
	public void Update()
	{
		if( false == isCompleted) return;
		if(0 >= blindImgSpr.fillAmount ) return;
			
		// Drains twice the fixed timestep per frame; at 0.02 a full overlay of 1 clears after 25
		// frames.
		blindImgSpr.fillAmount -= Time.fixedDeltaTime * 2;
		
		if(0 < blindImgSpr.fillAmount)
			return;
			
		// Clamps an overshoot below zero to exactly zero.
		blindImgSpr.fillAmount = 0.0f;
	}
}

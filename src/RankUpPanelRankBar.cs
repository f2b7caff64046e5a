/*
 * Shows one rank entry on the rank-up panel. SetInfo fills the labels and stores the IDs the boast
 * button sends, LoadWWWImage fetches the profile picture, and Update then shrinks the blind
 * overlay to reveal it.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RankUpPanelRankBar : MonoBehaviour
{
	public UILabel rankLbl = null;
	public UILabel levelLbl = null;
	public UILabel nameLbl = null;
	public UILabel bestRecordLbl = null;
	public UITexture userImg = null;
	public bool isCompleted = false;
	public UIFilledSprite blindImgSpr = null;
	/// <summary>
	/// Server-side user ID that RankUpPanelBoastBtn reads when it sends the boast message.
	/// </summary>
	public long localUserID = 0;
	public long localPlatformUserID = 0;
	
	public void Awake()
	{
		userImg.enabled = false;
		isCompleted = false;
	}
	
	public void SetInfo(RankInfo rankInfo)
	{
		rankLbl.text = rankInfo.mRank.ToString("#");
		levelLbl.text = rankInfo.mLevel.ToString("Lv #0");
		nameLbl.text = rankInfo.mNickname;
		bestRecordLbl.text = rankInfo.mBestRecord.ToString("#0");
		localUserID = rankInfo.mUserID;
		localPlatformUserID = rankInfo.mPlatformUserID;
	}
	
	public IEnumerator LoadWWWImage(string url)
	{
		// An empty URL ends the coroutine without setting isCompleted, so the blind overlay stays
		// over the picture.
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
			
		// Drains twice the fixed timestep each frame: with a 0.02 timestep a full fill of 1 drops
		// 0.04 per frame and clears after 25 frames.
		blindImgSpr.fillAmount -= Time.fixedDeltaTime * 2;
		
		if(0 < blindImgSpr.fillAmount) return;
			
		// Clamps an overshoot below zero back to exactly zero.
		blindImgSpr.fillAmount = 0.0f;
	}
}

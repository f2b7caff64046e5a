/*
 * Represents one rank list row. SetInfo fills labels, picks a background, styles the player's own
 * row, stores the IDs read by the row's buttons, and starts loading the profile image. isCompleted
 * turns true only after the image loads, which starts the blind wipe in Update and lets RankPanel
 * hide the row off-screen. Update also shows a win or lose icon when localUserID matches the
 * recorded versus winner or loser.
 */
using UnityEngine;
using System.Collections;

public class RankPanelRankBar : MonoBehaviour {
	public int localIndex;

	public UILabel rankLbl = null;

	public UILabel nameLbl = null;

	public UILabel levelLbl = null;

	public UILabel bestRecordLbl = null;

	public UIImageButton inviteBtn = null;

	public UITexture userImg = null;

	public GameObject rankListObj;

	public UISprite backImg = null;

	public bool isCompleted = false;

	public long localPlatformUserID;

	public long localUserID;

	public UIFilledSprite blindImgSpr;

	public RankPanelBlockBtn blockBtn = null;

	public UIImageButton versusBtn = null;

	public string localProfileImageUrl = string.Empty;

	public string localNickname = string.Empty;

	public int LocalBestRecord;

	public UISprite winImgSpr = null;

	void Awake()
	{
		userImg.enabled = false;
		isCompleted = false;
	}

	public void SetInfo(int index, int rank, string userPictureUrl, string userName, int level, int bestRecord, bool msgBlocked, int charType, bool isMyInfo, long platformUserID, long userID)
	{
		localIndex = index;

		// Format "#" prints nothing for 0, so an unranked entry shows an empty rank.
		rankLbl.text = rank.ToString("#");
		nameLbl.text = userName;
		levelLbl.text = level.ToString("Lv #0");
		bestRecordLbl.text = bestRecord.ToString("#0");

		// charType 1 to 5 selects a background sprite, and any other value keeps the prefab's
		// sprite.
		if( 1 == charType )
		{
			backImg.spriteName = "RankBarBackImg01";
		}
		else if( 2 == charType )
		{
			backImg.spriteName = "RankBarBackImg02";
		}
		else if( 3 == charType )
		{
			backImg.spriteName = "RankBarBackImg03";
		}
		else if( 4 == charType )
		{
			backImg.spriteName = "RankBarBackImg04";
		}
		else if( 5 == charType )
		{
			backImg.spriteName = "RankBarBackImg05";
		}

		// The player's row is tinted (120, 255, 200)/255, with one channel set per assignment.
		if( isMyInfo )
		{
			float rVal;

			Color cVal = backImg.color;
			rVal = (120f/255f);
			cVal.r = rVal;
			backImg.color = cVal;

			float gVal;

			Color cVal2 = backImg.color;
			gVal = (1f);
			cVal2.g = gVal;
			backImg.color = cVal2;

			float bVal;

			Color cVal3 = backImg.color;
			bVal = (200f/255f);
			cVal3.b = bVal;
			backImg.color = cVal3;



			inviteBtn.gameObject.SetActive(false);
			blockBtn.gameObject.SetActive(false);

			// With mKakaoMsgBlocked set, the block button shows unblocked regardless of
			// mMsgBlocked.
			if(MyInfo.gUserInfo.mKakaoMsgBlocked)
				blockBtn.SetState(false);
			else
				blockBtn.SetState(MyInfo.gUserInfo.mMsgBlocked);

			versusBtn.gameObject.SetActive(false);
		}
		else
		{
			inviteBtn.gameObject.SetActive(false);
			inviteBtn.enabled = !msgBlocked;

			if( GameSceneInfo.VsModeLimit <= bestRecord )//아레나 시스템 붙기전에 성능상 막음
			{
				versusBtn.gameObject.SetActive(false);
			}
			else
			{
				versusBtn.gameObject.SetActive(false);//사이즈 줄이기로함
			}
		}

		localPlatformUserID = platformUserID;

		localUserID = userID;

		localProfileImageUrl = userPictureUrl;

		localNickname = userName;

		LocalBestRecord = bestRecord;

		StartCoroutine( LoadWWWImage(userPictureUrl) );
	}

	/// <summary>
	/// An empty URL ends the coroutine without setting isCompleted. That row's blind then never
	/// clears, and RankPanel never hides it off-screen.
	/// </summary>
	IEnumerator LoadWWWImage(string url)
	{
		if( 0 == url.Length )
		{
			yield break;
		}

		WWW www = new WWW( url );
		yield return www;

		userImg.mainTexture = www.texture;

		userImg.enabled = true;

		isCompleted = true;
	}

	void Update()
	{
		if(false == HomeSceneMain.IsLoginCompleted())
			return;

		if( isCompleted )
		{
			if( 0 < blindImgSpr.fillAmount )
			{
				// The fill drops by 2 × fixedDeltaTime per frame and is clamped at 0. With
				// fixedDeltaTime 0.02, a full blind clears in 25 frames.
				blindImgSpr.fillAmount = blindImgSpr.fillAmount - Time.fixedDeltaTime * 2;

				if( 0 > blindImgSpr.fillAmount )
				{
					blindImgSpr.fillAmount = 0;
				}
			}
		}

		// The win icon takes precedence when the ID matches both, and the sprite name is set only
		// when the icon is activated.
		if( localUserID == MyInfo.gVersusWinUserID )
		{
			if( false == winImgSpr.gameObject.activeSelf )
			{
				winImgSpr.gameObject.SetActive(true);
				winImgSpr.spriteName = "Icon08";
			}
		}
		else if( localUserID == MyInfo.gVersusLoseUserID )
		{
			if( false == winImgSpr.gameObject.activeSelf )
			{
				winImgSpr.gameObject.SetActive(true);
				winImgSpr.spriteName = "Icon09";
			}
		}
		else
		{
			if( true == winImgSpr.gameObject.activeSelf )
			{
				winImgSpr.gameObject.SetActive(false);
			}
		}
	}
}

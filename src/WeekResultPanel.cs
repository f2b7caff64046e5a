/*
 * Rebuilds the weekly result list each time the panel fades in. InitInfo destroys the rows made
 * last time, fills the player's own bar and instantiates one WeekPanelRankBar row per weekly
 * record. It parents each row under the grid through AddItem, repositions the grid and queues the
 * weekly reward. With the platform login, a record gets a row only if its platform user ID matches
 * an app friend, whose picture and nickname are used; otherwise every record gets a row with fixed
 * name and picture values.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class WeekResultPanel : MonoBehaviour
{
	
	public UIGrid uiGrid = null;
	public GameObject itemPfbObj = null;
	public WeekPanelRankBar myWeekInfo = null;
	/// <summary>
	/// Holds the rows this panel created, so InitInfo can destroy them before rebuilding.
	/// </summary>
	[HideInInspector] public List<GameObject> itemList = new List<GameObject>();
	
	public void OnFadeIn()
	{
		InitInfo();
	}
	
	public void AddItem(GameObject itemObj)
	{
		// Setting the parent keeps world placement, so local position and scale are forced to zero
		// and one below for the row to lay out under the grid.
		itemObj.transform.parent = uiGrid.gameObject.transform;
		itemObj.transform.LookAt(uiGrid.gameObject.transform);

		Vector3 localPos = itemObj.transform.localPosition;
		localPos.x = localPos.y = localPos.z = 0;
		itemObj.transform.localPosition = localPos;
		
		localPos.x = localPos.y = localPos.z = 1;
		itemObj.transform.localScale = localPos;

		// Zeroes x, y and z while keeping w, which yields identity when w is nonzero and discards
		// the rotation LookAt just applied.
		Quaternion localRot = itemObj.transform.localRotation;
		localRot.x = localRot.y = localRot.z = 0;
		itemObj.transform.localRotation = localRot;

		itemList.Add(itemObj);
	}
	
	public void InitInfo()
	{
		GameObject addItem = null;
		for(int k = 0; k < itemList.Count; ++k)
		{
			// Detaching first takes the row out of the grid at once, because Destroy only removes
			// it at the end of the frame and Reposition would otherwise still count it.
			itemList[k].transform.parent = null;
			Destroy(itemList[k]);
		}
		itemList.Clear();
		myWeekInfo.SetMyInfo((int)MyInfo.gNetworkMyWeekRecordInfo.mRank,
							MyInfo.gUserInfo.mProfileImageUrl,
							MyInfo.gUserInfo.mPlatformNickname,
							(int)MyInfo.gNetworkMyWeekRecordInfo.mLevel,
							MyInfo.gNetworkMyWeekRecordInfo.mBestRecord,
							MyInfo.gNetworkMyWeekRecordInfo.mCharType,
							MyInfo.gNetworkMyWeekRecordInfo.mPlatformUserID,
							MyInfo.gNetworkMyWeekRecordInfo.mUserID);
		
		for(int i = 0; i < MyInfo.gNetworkWeekRecordInfo.Count; ++i)
		{
			// The first friend whose platform user ID matches supplies the name and picture, and
			// break stops there; records with no match produce no row.
			if(MyInfo.gUseKakao)
			{
				for(int j = 0; j < MyInfo.gKakaoAppFriendList.Count; ++j)
				{
					if(MyInfo.gNetworkWeekRecordInfo[i].mPlatformUserID == MyInfo.gKakaoAppFriendList[j].user_id)
					{
						addItem = (GameObject)Instantiate(itemPfbObj);
						addItem.GetComponent<WeekPanelRankBar>().SetInfo(
						(int)MyInfo.gNetworkWeekRecordInfo[i].mRank,
						MyInfo.gKakaoAppFriendList[j].profile_image_url,
						MyInfo.gKakaoAppFriendList[j].nickname,
						(int)MyInfo.gNetworkWeekRecordInfo[i].mLevel,
						MyInfo.gNetworkWeekRecordInfo[i].mBestRecord,
						MyInfo.gNetworkWeekRecordInfo[i].mCharType,
						MyInfo.gNetworkWeekRecordInfo[i].mPlatformUserID,
						MyInfo.gNetworkWeekRecordInfo[i].mUserID);
						
						AddItem(addItem);
						break;
					}
				}
			}
			else
			{
				addItem = (GameObject)Instantiate(itemPfbObj);
				addItem.GetComponent<WeekPanelRankBar>().SetInfo(
				(int)MyInfo.gNetworkWeekRecordInfo[i].mRank,
				"http://profile.example/user1.png",
				"test",
				(int)MyInfo.gNetworkWeekRecordInfo[i].mLevel,
				MyInfo.gNetworkWeekRecordInfo[i].mBestRecord,
				MyInfo.gNetworkWeekRecordInfo[i].mCharType,
				MyInfo.gNetworkWeekRecordInfo[i].mPlatformUserID,
				MyInfo.gNetworkWeekRecordInfo[i].mUserID);
				
				AddItem(addItem);
			}
		}
		
		// Repositioning after all rows are added lets the grid lay them out in one pass.
		uiGrid.Reposition();
		// Every call adds the weekly reward info to the shared reward list once more.
		RewardManager.mRewardList.Add(MyInfo.gNetworkWeekRewardInfo);
	}
}

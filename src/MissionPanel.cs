/*
 * Builds the scrolling mission board. Each bar is instantiated from itemPfbObj, configured through
 * MissionPanelMissionBar, parented into uiGrid and tracked in itemList. ShowPanel runs Reset,
 * UpdateInfo and AddStaticItem in that order, so old bars are destroyed and the scroll view
 * returned to its start position before new bars are added. Mission bars come from the server
 * progress list when networking is on; otherwise they come from three PlayerPrefs-stored slots
 * plus the fixed IDs 10 to 22. The tutorial and roll-book bars are always appended after the
 * mission bars, and OnAnimationEnd flips the panel's tween direction so one tween serves both
 * opening and closing.
 */
using UnityEngine;
using System.Collections.Generic; // 추가하자.

[System.Serializable]
public class MissionPanel : MonoBehaviour {

	/// <summary>
	/// Grid
	/// </summary>
	public		UIGrid 		uiGrid;
	public		UIPanel		uiPanel;
	/// <summary>
	/// Item Pool
	/// 미션 아이템 프리팹 오브쥑트, 시작시 프리팹 
	/// </summary>
	public		GameObject	itemPfbObj;
	public		SpringPanel	uiSpringPanel;
	
	/// <summary>
	/// 미션 목록 
	/// 미션 아이템 GameObject를 저장할 리스트 
	/// </summary>
	[HideInInspector]
	public		List<GameObject>	itemList	= new List<GameObject>();
	/// <summary>
	/// Show the panel.
	/// </summary>
	public virtual void ShowPanel()
	{
		Reset();
		UpdateInfo();
		AddStaticItem();
	}
	
	/// <summary>
	/// 리셋, 아이템 리스트 비우기
	/// </summary>
	public virtual void Reset()
	{
		// Detaching before Destroy matters because Unity destroys the object only at the end of
		// the frame; without it the dying bars would still be grid children when the new ones are
		// laid out.
		for(int i = 0 ; i < itemList.Count ; i++)
		{
			itemList[i].transform.parent	= null;

			Destroy(itemList[i]);
		}
		itemList.Clear();
		
		// The spring target and the y written below both use -101, so the scroll view is not
		// pulled back to an earlier offset after the reset.
		uiSpringPanel.target			= new Vector3(17, -101, 0);

		int	y								= -101;
		uiGrid.gameObject.transform.parent.localPosition	= new Vector3(uiGrid.gameObject.transform.parent.localPosition.x , y , uiGrid.gameObject.transform.parent.localPosition.z);

		// Restores the panel's clip range together with the position, so the reopened list always
		// shows the same region.
		uiPanel.clipRange				= new Vector4(160, -144, 385, 350);
	}
	
	/// <summary>
	/// 미션 보드에 미션이 자동으로 추가된다.
	/// </summary>
	public virtual void AddStaticItem()
	{
		GameObject			itemObj;
		MissionPanelMissionBar	item;
		
		// Each static bar is a fresh prefab instance, set up before AddItem parents it to the
		// grid.
		itemObj     = (GameObject)Instantiate(itemPfbObj);
		item        = itemObj.GetComponent<MissionPanelMissionBar>();
		
		item.SetTutorial();
		
		AddItem(itemObj);
		
		itemObj     = (GameObject)Instantiate(itemPfbObj);
		item        = itemObj.GetComponent<MissionPanelMissionBar>();
		
		item.SetRollBook();
		
		AddItem(itemObj);
		
	}
	
	
	/// <summary>
	/// Updates the info.
	/// </summary>
	public virtual void UpdateInfo()
	{
		GameObject			itemObj;
        MissionPanelMissionBar	    item;
		
        // Online, this adds one bar per entry of MyInfo.gProgressMission; an empty list adds no
        // mission bars, leaving only the two static ones.
        if(MyInfo.gUseNetwork == true)
        {
	        for (int i = 0 ; i < MyInfo.gProgressMission.Count ; i ++)
	        {
		        itemObj     = (GameObject)Instantiate(itemPfbObj);
		        item        = itemObj.GetComponent<MissionPanelMissionBar>();
		
		        item.SetInfo(MyInfo.gProgressMission[i]);
		
		        AddItem(itemObj);
	        }
        }
        else
        {
	        // Each random slot keeps its mission ID in PlayerPrefs, with 0 meaning unset. Unity's
	        // integer Random.Range excludes the upper bound, so this slot draws 1 or 2, and
	        // MissionReceive redraws from the same range after the mission is claimed.
	        if(PlayerPrefs.GetInt("MissionDistanceNumber", 0) == 0)
		        PlayerPrefs.SetInt("MissionDistanceNumber", Random.Range(1, 3));
			          
	        int dIndex = PlayerPrefs.GetInt("MissionDistanceNumber");
	        
	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(dIndex);
	
	        AddItem(itemObj);
	        
	        
	        // Same pattern for the second slot, which draws 3, 4 or 5; the key spelling must match
	        // the one MissionReceive writes.
	        if(PlayerPrefs.GetInt("MissionBoosNumber", 0) == 0)
		        PlayerPrefs.SetInt("MissionBoosNumber", Random.Range(3, 6));
	        
	        int bIndex = PlayerPrefs.GetInt("MissionBoosNumber");
	        
	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(bIndex);
	
	        AddItem(itemObj);
	        
	        
	        // The third slot draws 6 through 9, so the three slots never overlap each other or the
	        // fixed IDs added next.
	        if(PlayerPrefs.GetInt("MissionItemNumber", 0) == 0)
		        PlayerPrefs.SetInt("MissionItemNumber", Random.Range(6, 10));
		        
	        int iIndex = PlayerPrefs.GetInt("MissionItemNumber");
	        
	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(iIndex);
	
	        AddItem(itemObj);
	        
	        
	        // IDs 10 through 22 are always listed offline, one bar each, after the three random
	        // slots.
	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(10);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(11);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(12);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(13);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(14);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(15);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(16);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(17);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(18);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(19);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(20);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(21);
	
	        AddItem(itemObj);

	        itemObj     = (GameObject)Instantiate(itemPfbObj);
	        item        = itemObj.GetComponent<MissionPanelMissionBar>();
	
	        item.SetInfo(22);
	
	        AddItem(itemObj);
        }

		// Lays out the grid once, after all the mission bars are in place.
		uiGrid.Reposition();
	}

	
	/// <summary>
	/// Adds 아이템 하나씩 보드에 미션 카드가 추가된다.
	/// itemObj는 프리팹이 인스턴트된 게임오브젝트
	/// </summary>
	/// <param name='itemObj'>
	/// Item object.
	/// </param>
	public virtual void AddItem(GameObject itemObj)
	{
		// Parenting to the grid first makes the local position, scale and rotation below relative
		// to the grid.
		itemObj.transform.parent    = uiGrid.gameObject.transform;
		itemObj.transform.LookAt(uiGrid.gameObject.transform);
		// Local position is zeroed because the grid's Reposition sets each child's final place.
		itemObj.transform.localPosition     = new Vector3(0, 0, 0);
		itemObj.transform.localScale        = new Vector3(0.95f,1,1);
		itemObj.transform.localRotation     = new Quaternion(0, 0, 0, itemObj.transform.localRotation.w);
		// Registering the bar here is what lets Reset remove it later.
		itemList.Add(itemObj);
	}
	/// <summary>
	/// Raises the animation end event.
	/// </summary>
	public virtual void OnAnimationEnd()
	{
		// After a forward play ends, the direction is set to reverse so the next trigger closes
		// the panel. After a reverse play ends, it is set back to forward and the panel is hidden.
		// Any other direction leaves both untouched.
		if(AnimationOrTween.Direction.Forward == GetComponent<UIButtonTween>().playDirection)
		{
			GetComponent<UIButtonTween>().playDirection = AnimationOrTween.Direction.Reverse;
		}
		else if(AnimationOrTween.Direction.Reverse == GetComponent<UIButtonTween>().playDirection)
		{
			GetComponent<UIButtonTween>().playDirection = AnimationOrTween.Direction.Forward;
			gameObject.SetActive(false);
		}
	}
}

/*
 * Builds and orders the friend shop grid. Update waits until login has completed, then runs
 * InitInfo once, which instantiates one prefab cell per entry in ShopInfo.gScriptFriendInfo, gives
 * each its index and a reference back to this list, and parents it under the grid through AddItem.
 * itemList holds the cells in display order; SortOrderByEquiped moves equipped cells to its front
 * and re-parents every cell in that order before repositioning the grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class FriendShopPanelItemList : MonoBehaviour
{
	public UIGrid uiGrid;
	public GameObject itemPfbObj;
	
	[HideInInspector]
	public	bool init = false;
	
	[HideInInspector]
	public List<GameObject> itemList;
	
	/// <summary>
	/// Created in the constructor so the list is non-null before any Unity callback runs.
	/// </summary>
	public	FriendShopPanelItemList()
	{
		itemList = new List<GameObject>();
	}
	
	public	void Start()
	{
	}

	public	void Update()
	{
		if( true == init )
			return;
		
		if( false == HomeSceneMain.IsLoginCompleted() )
			return;
		
		// init is set before InitInfo runs, so the grid is built at most once.
		init = true;
		
		InitInfo();
	}
	
	public	void AddItem(GameObject itemObj)
	{
		// Parents the cell under the grid, then sets its local position to (0, 0, -10), its scale
		// to (1, 1, 1) and the x, y and z parts of its local rotation to 0; final placement comes
		// from uiGrid.Reposition.
		itemObj.transform.parent = uiGrid.gameObject.transform;
		itemObj.transform.LookAt(uiGrid.gameObject.transform);
		
		#region -----UI Local SetPosition-----
		int posX= 0;
		
		Vector3 pos = itemObj.transform.localPosition;
		
		posX = 0;
		pos.x = posX;
		itemObj.transform.localPosition = pos;
		
		float posY = 0;
		pos = itemObj.transform.localPosition;
		
		posY = 0;
		pos.y = posY;
		itemObj.transform.localPosition = pos;
		
		float posZ = -10;
		pos = itemObj.transform.localPosition;
		
		posZ = -10;
		pos.z = posZ;
		itemObj.transform.localPosition = pos;
		
		
		int sclX= 1;
		
		Vector3 scl = itemObj.transform.localScale;
		
		sclX = 1;
		scl.x = sclX;
		itemObj.transform.localScale = scl;
		
		int sclY = 1;
		scl = itemObj.transform.localScale;
		
		sclY = 1;
		scl.y = sclY;
		itemObj.transform.localScale = scl;
		
		int sclZ = 1;
		scl = itemObj.transform.localScale;
		
		sclZ = 1;
		scl.z = sclZ;
		itemObj.transform.localScale = scl;
		#endregion
		
		#region -----UI Local RotationXYZ-----
		int rotX = 0;
		
		Quaternion rot = itemObj.transform.localRotation;
		
		rotX = 0;
		rot.x = rotX;
		itemObj.transform.localRotation = rot;
		
		int rotY = 0;
		rot = itemObj.transform.localRotation;
		
		rotY = 0;
		rot.y = rotY;
		itemObj.transform.localRotation = rot;
		
		int rotZ = 0;
		rot = itemObj.transform.localRotation;
		
		rotZ = 0;
		rot.z = rotZ;
		itemObj.transform.localRotation = rot;
		#endregion
		
		// Cells are added in creation order, which is shop index order until SortOrderByEquiped
		// runs.
		itemList.Add(itemObj);
	}	
	
	public	void InitInfo()
	{
		GameObject		newItemObj = null;
		FriendShopPanelItemBtn		friendShopPanelItemBtn = null;
		
		int				equipedIndex = -1;
		
		for (int i=0; i < ShopInfo.gScriptFriendInfo.Count; i++) {
			newItemObj = (GameObject) Instantiate(itemPfbObj);
			friendShopPanelItemBtn = (FriendShopPanelItemBtn) newItemObj.GetComponent(typeof(FriendShopPanelItemBtn));
			friendShopPanelItemBtn.shopItemIndex = i;
			
			friendShopPanelItemBtn.friendList = this;
			
			AddItem(newItemObj);
		}

		// Lays out all cells once after the loop rather than once per cell.
		uiGrid.Reposition();
	}
	
	public	void SortOrderByEquiped()
	{
		GameObject curItemObj = null;
		int ShopFriendListType = 0;
		int eqItemType = 0;
		
		// Moves each cell whose friend type is in either equip slot to the front. After a move i
		// is set to 1, and the loop's i++ resumes at 2. Trace: [A,B,C] with B and C equipped
		// becomes [B,A,C], then [C,B,A].
		for( int i=1; i < itemList.Count; i++ )
		{
			ShopFriendListType = itemList[i].GetComponent<FriendShopPanelItemBtn>().shopItemIndex;
			eqItemType = ShopInfo.shopFriendList[ShopFriendListType].mType;
		
			if( eqItemType == MyInfo.gFriendInventory.mEquipedFriendType[0] ||
			   	eqItemType == MyInfo.gFriendInventory.mEquipedFriendType[1] )
			{
				ShopFriendListType = itemList[0].GetComponent<FriendShopPanelItemBtn>().shopItemIndex;
				eqItemType = ShopInfo.shopFriendList[ShopFriendListType].mType;
				
				// When the cell at index 1 and the front cell are both equipped, both slots'
				// friends already lead the list, so the scan stops.
				if( 1 == i &&
					( eqItemType == MyInfo.gFriendInventory.mEquipedFriendType[0] ||
					  eqItemType == MyInfo.gFriendInventory.mEquipedFriendType[1] ) )
					break;
			
				curItemObj = itemList[i];
				itemList.RemoveAt(i);
				itemList.Insert(0, curItemObj);
				
				i = 1;
			}
		}
		
		// Detaching every cell and re-attaching them in list order makes the child order match
		// itemList before Reposition.
		for( int i=0; i < itemList.Count; i++ )
			itemList[i].transform.parent = null;
		
		for( int i=0; i < itemList.Count; i++ )
			itemList[i].transform.parent = uiGrid.gameObject.transform;

		uiGrid.Reposition();
	}
}

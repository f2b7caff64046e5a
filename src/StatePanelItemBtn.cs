/*
 * Shows the owned count of one item, selected by shopItemIndex in ShopInfo.shopItemList, and polls
 * the inventory on every Update that UIControl.DoSkip(10) does not skip. Only a change in count
 * updates the label, which also replays its animation, and shows the exclamation mark at zero or
 * hides it otherwise. A click opens the target panel on this item.
 */
using UnityEngine;

[System.Serializable]
public class StatePanelItemBtn : MonoBehaviour
{
	public int			shopItemIndex;
	public GameObject	showPanelObject;
	public UISprite		itemImg;
	public GameObject	exclamationImgObj;

	[HideInInspector]
	public int myItemCnt;
	[HideInInspector]
	public int tempItemCnt;

	public StatePanelItemBtnCountLbl statePanelItemBtnCountLbl;

	public virtual void  Start (  )  {
	}
	
	public virtual void  Update (  )  {
		if (UIControl.DoSkip(10))
			return;
		
		tempItemCnt = MyInfo.gItemInventory.GetItemCnt(ShopInfo.shopItemList[shopItemIndex].mType);
		if (myItemCnt != tempItemCnt)
		{
			myItemCnt = tempItemCnt;
			statePanelItemBtnCountLbl.SetInfo(myItemCnt);
			
			if (0 == myItemCnt)
				exclamationImgObj.SetActive(true);
			else
				exclamationImgObj.SetActive(false);
		}
	}
	
	public virtual void  OnClick (  )  {
		if (null != showPanelObject)
			showPanelObject.SendMessage("OpenPanelParam", shopItemIndex, SendMessageOptions.DontRequireReceiver);
	}
}

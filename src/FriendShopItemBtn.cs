/*
 * One friend entry in the shop list. Clicking it, or Start when selected is set, sends its index
 * to the info panel's SetItemInfo. Each frame allowed by HomeSceneMain.DoUpdate and
 * UIControl.DoSkip(7), it highlights itself when the info panel's selection matches. It then
 * mirrors the inventory's count and equipped state into its label and sprites. Widgets are touched
 * only when the inventory differs from the cached copy.
 */
using UnityEngine;

[System.Serializable]
public class FriendShopItemBtn : MonoBehaviour 
{
	public int shopItemIndex;
	public bool selected;
	
	[HideInInspector]
    public InvenItemInfo localItemInfo;
    [HideInInspector]
    public InvenItemInfo curItemInfo;
    [HideInInspector]
    public FriendShopInforPanel inforPanel;
	[HideInInspector]
    public UILabel countLbl;
    [HideInInspector]
    public UISprite lockImg;
    
    [HideInInspector]
    public UISprite equipedImg;
    [HideInInspector]
    public UISprite selectedImg;

    public GameObject inforPanelObj;
    public GameObject equipedImgObj;        
    public GameObject selectedImgObj;
    public GameObject lockImgObj;
    public GameObject buyBtnObj;
    public GameObject upgradeBtnObj;
	
	public GameObject charObj;

	[HideInInspector]
	public int equipedSlotIndex;

	public FriendShopItemBtn() { equipedSlotIndex = -1; }
	
	public virtual void Awake()
	{         
        localItemInfo = new InvenItemInfo();
        curItemInfo = new InvenItemInfo();
        equipedSlotIndex = -1;
	}
	
	public virtual void Start()
	{
		inforPanel = (FriendShopInforPanel)inforPanelObj.GetComponent(typeof(FriendShopInforPanel));
		
		// This takes the first UILabel found on this object or its children.
		countLbl = (UILabel)this.GetComponentInChildren(typeof(UILabel));
		lockImg = (UISprite)lockImgObj.GetComponent(typeof(UISprite));
		
		equipedImg = (UISprite)equipedImgObj.GetComponent(typeof(UISprite));
		selectedImg = (UISprite)selectedImgObj.GetComponent(typeof(UISprite));
		
		lockImg.enabled = true;
		equipedImg.enabled = false;
		selectedImg.enabled = false;
		
		// The pre-selection click runs after the components are cached so that the info panel
		// receives a valid index.
		if(selected) OnClick();
	}
	
	public virtual void Update()
	{
		if( HomeSceneMain.DoUpdate() == false ) return;
		if( UIControl.DoSkip(7) == true ) return;
		
		if(shopItemIndex == inforPanel.selectedShopItemIndex)
		{
			if(selectedImg.enabled == false) selectedImg.enabled = true;
		}
		else if(selectedImg.enabled == true) selectedImg.enabled = false;
		
		// For a friend the inventory does not hold, the lock stays shown and the count label is
		// left untouched.
		if(false == MyInfo.gFriendInventory.GetInfo( ShopInfo.shopFriendList[shopItemIndex].mType, curItemInfo))
			return;
		
		if(lockImg.enabled == true) lockImg.enabled = false;
		
		if(curItemInfo.mCnt != localItemInfo.mCnt)
		{
			localItemInfo.mCnt = curItemInfo.mCnt;
			countLbl.text = localItemInfo.mCnt.ToString();
		}
		
        if(curItemInfo.mEquiped != localItemInfo.mEquiped)
        {
            localItemInfo.mEquiped = curItemInfo.mEquiped;

            if(localItemInfo.mEquiped == true) equipedImg.enabled = true;
            else equipedImg.enabled = false;
        }

		// Slot 0 is compared first, so a type equipped in both slots shows the slot-0 sprite.
		if(curItemInfo.mType == MyInfo.gFriendInventory.mEquipedFriendType[0])
		{
			if(equipedSlotIndex != 0)
			{
				equipedSlotIndex = 0;
				equipedImg.spriteName = "BtnImg12_Selected";
			}
		}
		else if(curItemInfo.mType == MyInfo.gFriendInventory.mEquipedFriendType[1])
		{
			// Moves to slot 1 from any other slot index, including the initial -1.
			if(equipedSlotIndex != 1)
			{
				equipedSlotIndex = 1;
				equipedImg.spriteName = "BtnImg13_Selected";
			}
		}
	}

	/// <summary>
	/// Select is the message name FriendShopPanel.OpenPanelParam sends to pre-select a button.
	/// </summary>
	public virtual void Select() { OnClick(); }
	
	public virtual void OnClick()
	{
		inforPanelObj.SendMessage("SetItemInfo", shopItemIndex, SendMessageOptions.DontRequireReceiver);
	}
}

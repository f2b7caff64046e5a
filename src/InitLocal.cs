/*
 * Initialises local player data in Awake and shop data in Start. Without a network, it seeds a
 * default character and three stacks of 20 items, only while MyInfo.gbInitWithoutNetwork is still
 * unset.
 */
using UnityEngine;

[System.Serializable]
public class InitLocal : MonoBehaviour {
	public void Awake()
	{
		MyInfo.Init();
		
		//네트윅이 불가능할경우 초기값 강제 셋팅
		if(!MyInfo.gUseNetwork) SetWithoutNetwork();
	}
	
	public void Start()
	{
		ShopInfo.InitShopInfo();	
	}
	
	public void SetWithoutNetwork(){
		if(MyInfo.gbInitWithoutNetwork) return;
		
		MyInfo.gbInitWithoutNetwork = true;
		MyInfo.gUserInfo.Init();
		
		//새로받아 올경우 - 임시적으로 강제로 아이템 넣음		
		MyInfo.gCharInventory.AddItem(ShopInfo.shopCharList[0].mType, 1, 0, 0);
		MyInfo.gCharInventory.EquipItem(ShopInfo.shopCharList[0].mType);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[11].mType, 20);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[12].mType, 20);
		MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[17].mType, 20);
		
	}
}

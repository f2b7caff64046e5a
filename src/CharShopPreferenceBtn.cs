/*
 * Marks this button's shop character type as a preference when the button starts, unless the
 * inventory already reports it. Checkbox changes repeat the same SetPreference call, whatever the
 * checked value, once MyInfo.gbInitGame is true.
 */
using UnityEngine;

[System.Serializable]
public class CharShopPreferenceBtn : MonoBehaviour 
{
	public CharItemBtn charItemBtn;

	public virtual void Start()
	{
		if( MyInfo.gCharInventory.IsPreference(ShopInfo.shopCharList[charItemBtn.shopItemIndex].mType) == false )
			MyInfo.gCharInventory.SetPreference(ShopInfo.shopCharList[charItemBtn.shopItemIndex].mType);
	}
	
	public virtual void OnCheckBtn(bool isChecked)
	{
		if(!MyInfo.gbInitGame) return;
		MyInfo.gCharInventory.SetPreference(ShopInfo.shopCharList[charItemBtn.shopItemIndex].mType);
	}
}

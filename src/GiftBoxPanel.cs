/*
 * Awards a random gift box. SetPrize draws three distinct slots from 0 to 6 through RangeIndex
 * and, for each slot, adds 1 or 2 of the matching item to the inventory, PlayerPrefs and the
 * transaction log while filling one sprite and label. ShowPanel replays the open tweens, and
 * ClosePanel parks the panel at a fixed far-away position.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GiftBoxPanel : MonoBehaviour
{
   public UISprite[] GiftSprite;
   public UILabel[] GiftLabel; 
	public TweenScale GiftScale;
	public TweenPosition GiftPos;

    public string[] spriteNameArray;

   public void SetPrize ()
   {
	  var gArray = RangeIndex(7,3);
      // Random.Range with int arguments excludes the upper bound, so each slot gets 1 or 2.
      var randomCnt = Random.Range(1 , 3);

      // Slot s maps to item number s+11 (11 to 17), sprite spriteNameArray[s] and transaction code
      // s+18; for s = 4 that gives item 15 and code 22. The ToString and Parse pair turns the
      // Array element into an int.
      var itemIndex = (int.Parse((gArray[0]).ToString())+11);
      var itemId = PlayerPrefs.GetInt("ItemCnt"+itemIndex)+randomCnt;
      GiftSprite[0].spriteName = spriteNameArray[(int)gArray[0]];
      GiftLabel[0].text = "+ " + randomCnt;
      MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[itemIndex].mType, randomCnt);
      PlayerPrefs.SetInt("ItemCnt" + itemIndex, itemId);
      TransactionInfo.AddTransactionInfo(itemIndex+7, randomCnt);

      // The next two blocks repeat the same steps for slots 1 and 2.
      randomCnt = Random.Range(1 , 3);
      itemIndex = (int.Parse((gArray[1]).ToString())+11);
      itemId = PlayerPrefs.GetInt("ItemCnt"+itemIndex)+randomCnt;
      GiftSprite[1].spriteName = spriteNameArray[(int)gArray[1]];
      GiftLabel[1].text = "+ " + randomCnt;
      MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[itemIndex].mType, randomCnt);
      PlayerPrefs.SetInt("ItemCnt" +itemIndex, itemId);
      TransactionInfo.AddTransactionInfo(itemIndex+7, randomCnt);

      randomCnt = Random.Range(1 , 3);
      itemIndex = (int.Parse((gArray[2]).ToString())+11);
      itemId = PlayerPrefs.GetInt("ItemCnt"+itemIndex)+randomCnt;
      GiftSprite[2].spriteName = spriteNameArray[(int)gArray[2]];
      GiftLabel[2].text = "+ " + randomCnt;
      MyInfo.gItemInventory.AddItem(ShopInfo.shopItemList[itemIndex].mType, randomCnt);
      PlayerPrefs.SetInt("ItemCnt" +itemIndex, itemId);
      TransactionInfo.AddTransactionInfo(itemIndex+7, randomCnt);
      
   }

	public void ShowPanel ()
	{
		// Resetting the scale tween first makes it replay from its start each time the panel is
		// shown.
		GiftScale.Reset();
		GiftPos.Play(true);
		GiftScale.Play(true);
	}
	public void ClosePanel ()
	{
		transform.localPosition = new Vector3(-2000 , 5000 ,-120);
	}

	/// <summary>
	/// Draws values from 0 to maxIndex-1 and rejects repeats until num distinct values are
	/// collected; num must not exceed maxIndex, or the loop never ends.
	/// </summary>
	public Array RangeIndex (int maxIndex, int num)
	{
		var r = Random.Range(0, maxIndex);
		var array = new Array();
		while ((array.length < num))
		{
			var x = 0;
			for (int i = 0; i < array.length; i++)
			{
				if (object.Equals(array[i], r))
				{
					x = 1;
					break;
				}
			}
			if (x == 0)
				array[array.length] = r;
			else
				r = Random.Range(0, maxIndex);
		}
		return array;
	}
}

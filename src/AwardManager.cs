/*
 * Applies one award to the player's global state, with the award type choosing what changes;
 * value02 is read only for item and friend awards.
 */
using UnityEngine;

public class AwardManager : MonoBehaviour
{
	public static void Apply(int type, int value01, int value02)
	{
		Debug.Log("award " + type + " " + value01 + " " + value02);
		// Type values not listed here leave everything unchanged.
		switch (type)
		{
			case (int)EAwardType.eAT_Money:
				MyInfo.gUserInfo.AddMoney(value01);
				break;
			case (int)EAwardType.eAT_Item:
				{
					// value01 is tried as a shop item first, then as a friend; an id that is
					// neither grants nothing.
					if(ShopInfo.IsItem(value01)==true)
					{
						MyInfo.gItemInventory.AddItem(value01,value02);
					}else if(ShopInfo.IsFriend(value01)==true)
					{
						MyInfo.gFriendInventory.AddItem(value01,value02,0,0);
					}
				}
				break;
			case (int)EAwardType.eAT_Cash:
				MyInfo.gUserInfo.AddCash(value01);
				break;
			case (int)EAwardType.eAT_Exp:
				MyInfo.gUserInfo.mExp = MyInfo.gUserInfo.mExp + value01;
				break;
			case (int)EAwardType.eAT_Coin:
				MyInfo.gUserInfo.AddCoin(value01);
				break;
		}
	}
}

/*
 * In-game purchase popup. SetCount stores a quantity, which must be set before a buy call.
 * BuyMetor or BuySolt then hides the popup and deducts the unit price of shop item 11 or 12
 * multiplied by count. It sends Pause, then AddMeteo or AddSlow with count, to the
 * GameManager-tagged object, and logs a transaction.
 */
using System;

[Serializable]
public class ShopBuyInGame : UnityEngine.MonoBehaviour
{
	public int count;

	public virtual void Start()
	{
	}

	public virtual void SetCount(int num)
	{
		count = num;
	}

	public virtual void BuyMetor()
	{
		((UnityEngine.Component)this).gameObject.SetActive(false);
		// With a unit price of 50 and a count of 3, 150 is deducted.
		MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopItemList[11].mPriceMoney * count);
		UnityEngine.GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");
		UnityEngine.GameObject.FindGameObjectWithTag("GameManager").SendMessage("AddMeteo", count);
		// A count of 1 logs transaction 9; any other count, including 0, logs 10.
		if (count == 1)
		{
			TransactionInfo.AddTransactionInfo(9);
		}
		else
		{
			TransactionInfo.AddTransactionInfo(10);
		}
	}

	public virtual void BuySolt()
	{
		((UnityEngine.Component)this).gameObject.SetActive(false);
		MyInfo.gUserInfo.SubtractMoney(ShopInfo.shopItemList[12].mPriceMoney * count);
		UnityEngine.GameObject.FindGameObjectWithTag("GameManager").SendMessage("Pause");
		UnityEngine.GameObject.FindGameObjectWithTag("GameManager").SendMessage("AddSlow", count);
		if (count == 1)
		{
			TransactionInfo.AddTransactionInfo(11);
		}
		else
		{
			TransactionInfo.AddTransactionInfo(12);
		}
	}

	public virtual void Main()
	{
	}
}

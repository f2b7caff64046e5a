using System;
using System.Globalization;

/// <summary>
/// Small conversions shared by the UI code.
/// </summary>
public static class CommonTools
{
	/// <summary>
	/// Today's local date and time written with a .NET date format, e.g. "yyyy-MM-dd" gives
	/// "2014-07-15" (TransactionInfo stores it as an entry's time field, shown as it is).
	/// </summary>
	public static string GetDateFormat(string format)
	{
		return DateTime.Now.ToString(format, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The whole number written in str (surrounding spaces allowed); 0 when str holds none, such
	/// as an empty field of a saved rank entry.
	/// </summary>
	public static int TranStringToInt(string str)
	{
		int value;
		if (null != str && int.TryParse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return 0;
	}

	/// <summary>
	/// Lets a delegate field stand where the Boo code kept a callable object: CharShopPanel's and
	/// FriendShopPanel's fpPurchaseAfterEquip are assigned a method taking the item type and are
	/// invoked as fpPurchaseAfterEquip.Call(new object[]{type}).
	/// </summary>
	public static object Call(this Action<int> fp, object[] args)
	{
		fp((int)args[0]);
		return null;
	}
}

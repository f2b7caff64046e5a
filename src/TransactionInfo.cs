/*
 * Builds a one-line text record of a shop purchase or a completed daily task and saves it with
 * PlayerPrefsX.SetEncodeString under the key "tranInfoId". Either AddTransactionInfo overload
 * calls getTranInfo with an index and a count, then coerces the result to string before storing
 * it. The one-argument form fixes the count at 1. getTranInfo maps indices 0 to 41 to four
 * semicolon-separated fields: the index, a date string from CommonTools.GetDateFormat, an image
 * name and a fixed Chinese message. The Unity instance methods are empty, so the class keeps no
 * state and is used only through its static members.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TransactionInfo : MonoBehaviour
{
	public TransactionInfo()
	{
	}

	public void Main()
	{
	}

	/// <summary>
	/// Start and Update are Unity lifecycle hooks with empty bodies, so attaching this component to
	/// an object has no per-frame effect. All work goes through the static methods below.
	/// </summary>
	public void Start()
	{
	}

	public void Update()
	{
	}

	/// <summary>
	/// Records buyIndex with a count of 1. The count only appears in the message for indices 18 to
	/// 24 and 30 to 32. For every other index, the stored text is the same as the two-argument
	/// overload gives with any buyNum.
	/// </summary>
	public static void AddTransactionInfo(int buyIndex)
	{
		object obj = null;
		// getTranInfo returns object because the Boo runtime addition yields object.
		// RuntimeServices.Coerce then turns that into the string SetEncodeString needs.
		obj = getTranInfo(buyIndex, 1);
		// Every call appends one entry to the log under the "tranInfoId" key.
		PlayerPrefsX.SetEncodeString("tranInfoId", (string)RuntimeServices.Coerce(obj, typeof(string)));
	}

	/// <summary>
	/// Use this overload when the message must show a quantity. For example, AddTransactionInfo(22,
	/// 4) stores "22;" + date + ";ItemBtnImg05_Normal;购买4个护盾成功".
	/// </summary>
	public static void AddTransactionInfo(int buyIndex, int buyNum)
	{
		object obj = null;
		obj = getTranInfo(buyIndex, buyNum);
		// The same log as the single-argument overload.
		PlayerPrefsX.SetEncodeString("tranInfoId", (string)RuntimeServices.Coerce(obj, typeof(string)));
	}

	/// <summary>
	/// Returns the record text for index, or null when index is outside 0 to 41, because then no
	/// case matches and obj keeps its initial value. Num is read only by the cases whose message
	/// embeds a count. Each record has the form index;date;image;message with no trailing
	/// separator. A reader splitting on ';' gets four fields, as long as the date text itself holds
	/// no semicolon.
	/// </summary>
	public static object getTranInfo(int index, int Num)
	{
		// The date is fetched once, before the switch, so every case uses the same value. Its
		// exact text comes from CommonTools.GetDateFormat given the yyyy-MM-dd pattern.
		string dateFormat = CommonTools.GetDateFormat("yyyy-MM-dd");
		object obj = null;
		// Cases 0 to 17, 25 to 29 and 33 to 41 end in a fixed message. Cases 18 to 24 and 30 to 32
		// splice Num between 购买 and the rest of the message, which takes two more additions.
		switch (index)
		{
		// Worked example: index 0 yields "0;" + date + ";ShoppingInfo1;购买宝石成功". Indices 0 to 4
		// differ only in the image name, ShoppingInfo1 to ShoppingInfo5, and share the same gem
		// message, so the leading index is what tells these records apart.
		case 0:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo1"), ";"), "购买宝石成功");
			break;
		case 1:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo2"), ";"), "购买宝石成功");
			break;
		case 2:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo3"), ";"), "购买宝石成功");
			break;
		case 3:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo4"), ";"), "购买宝石成功");
			break;
		case 4:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo5"), ";"), "购买宝石成功");
			break;
		// Cases 5 and 6 share the image ShoppingInfo6 and differ only in the count written into
		// their fixed messages, 1 and 5. Case 24 reuses this image with a count taken from Num
		// instead.
		case 5:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo6"), ";"), "购买1个接力棒成功");
			break;
		case 6:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo6"), ";"), "购买5个接力棒成功");
			break;
		// Cases 7 to 12 come in pairs that share an image and differ only in a count fixed in the
		// text (1 and 5, then 1 and 3 twice). Num is ignored here even though the message names a
		// quantity.
		case 7:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg08_Pressed"), ";"), "购买1个复活术成功");
			break;
		case 8:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg08_Pressed"), ";"), "购买5个复活术成功");
			break;
		case 9:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg01_Normal"), ";"), "购买1个地爆天星成功");
			break;
		case 10:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg01_Normal"), ";"), "购买3个地爆天星成功");
			break;
		case 11:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg02_Pressed"), ";"), "购买1个顶级武器成功");
			break;
		case 12:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg02_Pressed"), ";"), "购买3个顶级武器成功");
			break;
		// Cases 13 to 17 step the image from MoneyPurchseIconImg1 to MoneyPurchseIconImg5 and keep
		// one shared coin message. Only the index and the image separate these records.
		case 13:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "MoneyPurchseIconImg1"), ";"), "购买金币成功");
			break;
		case 14:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "MoneyPurchseIconImg2"), ";"), "购买金币成功");
			break;
		case 15:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "MoneyPurchseIconImg3"), ";"), "购买金币成功");
			break;
		case 16:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "MoneyPurchseIconImg4"), ";"), "购买金币成功");
			break;
		case 17:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "MoneyPurchseIconImg5"), ";"), "购买金币成功");
			break;
		// Cases 18 to 24 place Num inside the message. For index 18 with Num 10, the last field is
		// 购买10个流星成功. Nothing here checks Num's range, so a zero or negative count goes into the
		// text unchanged.
		case 18:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg01_Normal"), ";"), "购买"), Num), "个流星成功");
			break;
		case 19:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg02_Normal"), ";"), "购买"), Num), "个顶级武器成功");
			break;
		case 20:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg03_Normal"), ";"), "购买"), Num), "个全力冲刺成功");
			break;
		case 21:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg04_Normal"), ";"), "购买"), Num), "个道具时间延长成功");
			break;
		case 22:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg05_Normal"), ";"), "购买"), Num), "个护盾成功");
			break;
		case 23:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ItemBtnImg08_Normal"), ";"), "购买"), Num), "个复活成功");
			break;
		// Same Num-based form as cases 18 to 23, with the image ShoppingInfo6 also used by cases 5
		// and 6. A call through the one-argument overload gives 购买1个接力棒成功, which matches the
		// message of case 5.
		case 24:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo6"), ";"), "购买"), Num), "个接力棒成功");
			break;
		// Cases 25 to 29 step the image from CoinPurchseIconImg1 to CoinPurchseIconImg5 and share
		// one fixed shoe message that ignores Num.
		case 25:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "CoinPurchseIconImg1"), ";"), "购买鞋子成功");
			break;
		case 26:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "CoinPurchseIconImg2"), ";"), "购买鞋子成功");
			break;
		case 27:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "CoinPurchseIconImg3"), ";"), "购买鞋子成功");
			break;
		case 28:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "CoinPurchseIconImg4"), ";"), "购买鞋子成功");
			break;
		case 29:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "CoinPurchseIconImg5"), ";"), "购买鞋子成功");
			break;
		// Cases 30 to 32 put Num directly before the item word, without the 个 used in cases 18 to
		// 24. For example, index 31 with Num 60 gives "31;" + date + ";ShoppingInfo4;购买60宝石成功".
		case 30:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "MoneyPurchseIconImg1"), ";"), "购买"), Num), "金币成功");
			break;
		case 31:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "ShoppingInfo4"), ";"), "购买"), Num), "宝石成功");
			break;
		case 32:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "CoinPurchseIconImg1"), ";"), "购买"), Num), "鞋子成功");
			break;
		// Cases 33 to 41 record completed daily tasks rather than purchases. Each uses the image
		// Icon14, ignores Num, and differs from the others only in the task name after 完成日常任务.
		case 33:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务朝阳的冲刺");
			break;
		case 34:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务飞驰在仙境");
			break;
		case 35:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务魔王来袭");
			break;
		case 36:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务双杀魔王");
			break;
		case 37:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务急速冲锋");
			break;
		case 38:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务幸运之子");
			break;
		case 39:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务流星雨之丘");
			break;
		case 40:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务神之祝福");
			break;
		case 41:
			obj = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(index, ";"), dateFormat), 
					";"), "Icon14"), ";"), "完成日常任务接力赛跑");
			break;
		}
		// For any index without a case, obj is still null here, and the AddTransactionInfo
		// overloads pass that null on to RuntimeServices.Coerce and SetEncodeString.
		return obj;
	}
}

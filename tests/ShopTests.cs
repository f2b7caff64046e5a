// The home screen's shops and purchases: one test a job, driven with the start's commands
// (HostConsole) as `dotnet run --project host` is; then the rules the jobs rest on.
using System.Globalization;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Looks up the object by its hierarchy path and reads its UILabel text. GameObject.Find
	/// returns null when no object matches, so a wrong or hidden path fails the test with an
	/// exception instead of returning an empty string.
	/// </summary>
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	/// <summary>
	/// Accepts thousands separators in the invariant culture, so a label of "8,000" reads as 8000.
	/// A label holding anything else, such as "Lv. 2", throws a FormatException.
	/// </summary>
	static int Num(string path) { return int.Parse(Text(path), NumberStyles.AllowThousands, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Cash and Money read the two balances on the menu bar. The tests take them before a click and
	/// compare them afterwards, so each check is an exact cost; the frames run in between must be
	/// enough for the labels to refresh.
	/// </summary>
	static int Cash() { return Num("MenuButtonPanel/CashLbl"); }
	static int Money() { return Num("MenuButtonPanel/MoneyLbl"); }

	/// <summary>Start (or restart) to the first screen of the home scene.</summary>
	static HostConsole Home(string data)
	{
		// Starts the host on this data folder. Calling Home again with the same folder after
		// "quit" is how the tests check that state was saved and loaded back.
		HostConsole con = TestHost.Start(data);
		// Runs 30 frames before tapping the title and 40 after it. The login-state assert that
		// follows relies on those frames having passed first.
		con.Run("frames 30", "click TitleImg", "frames 40");
		Assert.Equal(ELoginState.eLS_Completed, HomeSceneMain.loginState);
		return con;
	}

	/// <summary>A data folder whose profile holds these PlayerPrefs (what earlier play left there).</summary>
	static string Profile(params object[] keyValues)
	{
		// Points the engine at the new folder before any PlayerPrefs write, so the keys land in
		// this profile and not in an earlier test's.
		string data = TestHost.NewDataFolder();
		EngineHost.SetDataFolder(data);
		// Arguments alternate between a string key and an int value, and the casts enforce those
		// types. An odd count reads past the end of the array and throws.
		for (int i = 0; i < keyValues.Length; i += 2) PlayerPrefs.SetInt((string)keyValues[i], (int)keyValues[i + 1]);
		// Saves the keys to the folder before the host is started on it.
		PlayerPrefs.Save();
		return data;
	}

	/// <summary>The billing glue's success, as the test's own call (the stand-in never pays).</summary>
	static void PaidCash(int priceIndex)
	{
		// Calls the panel's success handler directly with a price index, crediting cash as a
		// completed payment would. The panel has to be in the loaded scene, or Find returns null.
		GameObject.Find("CashPurchasePanel").GetComponent<CashPurchasePanel>().BuyCoinSuccess(priceIndex);
	}

	[Fact]
	public void StateButtonOpensTheCharacterShopOnlyOncePurchasesAreOpen()
	{
		HostConsole con = Home(TestHost.NewDataFolder());
		con.Run("click MyStatePanel/CharBtn/SelectBtn", "frames 40");
		Assert.Equal(EUIState.eUIS_Rank, UIControl.GetUIState());
		// The flag is set after the start and the same click then reaches the shop, so the button
		// reads CanPurchase when it is tapped, not at startup.
		PlayerPrefs.SetInt("CanPurchase", 1);
		con.Run("click MyStatePanel/CharBtn/SelectBtn", "frames 40");
		Assert.Equal(EUIState.eUIS_CharShop, UIControl.GetUIState());
	}

	[Fact]
	public void CharacterIsBoughtLevelledAndEquippedAndKept()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data);
		PaidCash(0);	// 20 cash
		con.Run("click CharShopBtn", "frames 40");
		string card = con.Run("show CharItem(Clone)#2");
		Assert.Contains("nameLbl \"兔精灵爱丽丝\"", card);
		Assert.Contains("priceLbl \"25\"", card);
		Assert.Contains("bonusAbilityLbl \"胡萝卜值回复\"", card);

		// Taken after the 20 cash from PaidCash(0), so the rabbit's price of 25 is covered.
		int cash = Cash(), money = Money();
		con.Run("click CharItem(Clone)#2", "frames 5");	// the rabbit's popup
		Assert.Equal("25", Text("CharLevelUpPanel/PurchaseState/CashBuyBtn/PriceLbl"));
		con.Run("click CharLevelUpPanel/PurchaseState/CashBuyBtn", "frames 5");
		// The cash button charges exactly the price shown on it, and the money balance is not
		// touched by it.
		Assert.Equal(cash - 25, Cash());
		Assert.Contains("Char2", con.Run("show MyStatePanel/CharBtn"));	// the bought character is equipped
		Assert.Equal("600", Text("CharLevelUpPanel/AfterState/LevelUpBtn/PriceLbl"));
		con.Run("click CharLevelUpPanel/AfterState/LevelUpBtn", "frames 5");
		// Levelling charges 600 money, the price shown before the click, and leaves cash alone.
		Assert.Equal(money - 600, Money());
		Assert.Equal("等级 2", Text("CharLevelUpPanel/levelLbl"));
		con.Run("click CharLevelUpPanel/CloseBtn", "frames 5");

		con.Run("click CharItem(Clone)/Purchased/SelectBtn", "frames 5");	// Alice's, the other owned one
		Assert.Contains("Char1", con.Run("show MyStatePanel/CharBtn"));
		// The balances are re-read after every purchase, so the values compared after the restart
		// include all of the spending above.
		cash = Cash();
		money = Money();
		con.Run("quit");

		con = Home(data);
		Assert.Equal(cash, Cash());
		Assert.Equal(money, Money());
		Assert.Contains("Char1", con.Run("show MyStatePanel/CharBtn"));
		con.Run("click CharShopBtn", "frames 40");
		Assert.Contains("levelLbl \"等级 2\"", con.Run("show CharItem(Clone)#2"));
	}

	[Fact]
	public void PetIsBoughtLevelledRerolledAndEquippedAndKept()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data);
		con.Run("click FriendShopBtn", "frames 40", "click FriendItem(Clone)#1", "frames 5");
		int cash = Cash(), money = Money();
		// The first pet card costs 10 cash, shown before it is bought.
		Assert.Equal("10", Text("FriendLevelUpPanel/PurchaseState/CashBuyBtn/PriceLbl"));
		con.Run("click FriendLevelUpPanel/PurchaseState/CashBuyBtn", "frames 5");
		Assert.Equal(cash - 10, Cash());
		Assert.Equal("1000", Text("FriendLevelUpPanel/AfterState/LevelUpBtn/PriceLbl"));
		con.Run("click FriendLevelUpPanel/AfterState/LevelUpBtn", "frames 5");
		Assert.Equal(money - 1000, Money());
		// The second button's price is 2000, so after the 1000 level-up the total spent is 3000.
		Assert.Equal("2000", Text("FriendLevelUpPanel/AfterState/MoneyBtn/PriceLbl"));
		con.Run("click FriendLevelUpPanel/AfterState/MoneyBtn", "frames 5");
		Assert.Equal(money - 3000, Money());
		string ability = Text("FriendLevelUpPanel/AfterState/BonusAbilityDescLbl");
		// The rolled ability is checked against the no-bonus text, and the same text must appear
		// in the message popup.
		Assert.NotEqual("没有奖励", ability);
		Assert.All(GameSceneInfo.FriendAbilityInfoTable, row => Assert.Equal(row.type, row.randomValue));	// the weights as loaded
		Assert.Contains(ability, con.Run("show InforMsgPanel"));
		con.Run("click InforMsgPanel/OkBtn", "frames 5", "click FriendLevelUpPanel/CloseBtn", "frames 5");

		con.Run("click FriendItem(Clone)/Purchased/SelectBtn", "frames 10");	// into slot 1
		Assert.Contains("SelectBtn \"取消\"", con.Run("show FriendItem(Clone)#1"));
		Assert.Equal("Lv. 2", Text("MyStatePanel/FriendBtn0/levelLbl"));
		con.Run("quit");

		con = Home(data);
		// After the restart the money is still exactly 3000 below the starting balance, so nothing
		// else was charged or refunded.
		Assert.Equal(money - 3000, Money());
		con.Run("click FriendShopBtn", "frames 40");
		Assert.Equal("Lv. 2", Text("MyStatePanel/FriendBtn0/levelLbl"));
		string card = con.Run("show FriendItem(Clone)#1");
		Assert.Contains("bonusAbilityLbl \"" + ability + "\"", card);
		Assert.Contains("levelLbl \"等级 2\"", card);
	}

	[Fact]
	public void APetMovedToTheFirstSlotIsThereAfterARestart()
	{
		string data = Profile("PetLevel0", 1, "EquipedFriendType02", 65537);	// the farmer, in slot 2
		HostConsole con = Home(data);
		// Slot 1's select button opens the pet shop. The owned pet's select button then puts it
		// into slot 1, moving it out of slot 2.
		con.Run("click MyStatePanel/FriendBtn0/SelectBtn", "frames 40", "click FriendItem(Clone)/Purchased/SelectBtn", "frames 10");
		con.Run("quit");

		con = Home(data);
		// After the restart the pet shows in the first slot and not in the second.
		Assert.Contains("LobbyPet10001", con.Run("show MyStatePanel/FriendBtn0"));
		Assert.DoesNotContain("LobbyPet10001", con.Run("show MyStatePanel/FriendBtn1"));
	}

	[Fact]
	public void AnEquippedPetsScoreBonusIsItsOwnTypesRow()
	{
		// the farmer in slot 1 with the score bonus (13) at 3, which its card shows as 3%
		Home(Profile("PetLevel0", 1, "PetAbilityType0", 13, "PetAbilityValue0", 3, "EquipedFriendType01", 65537));
		// Rebuilds the expected value from the player's level row. The record bonus must equal
		// that row's award bonus plus the pet's value 3; a bonus from another type's row would not
		// add up to this.
		PlayerLevelInfo level = new PlayerLevelInfo();
		ShopInfo.GetScriptPlayerLevelInfo(MyInfo.gUserInfo.GetLevel(), level);
		Assert.Equal(level.mAwardRecordBonus + 3f, MyInfo.gBonusInfo.mRecordUp);
	}

	[Fact]
	public void ItemsAreBoughtAndTheGiftBoxOpened()
	{
		string data = Profile("ItemCnt18", 1);	// a box won in a run
		HostConsole con = Home(data);
		con.Run("click ItemShopBtn", "frames 40");
		int money = Money();
		con.Run("click Items/ItemBtn13", "frames 5");
		// Two items cost 500 and 300, so the money drop checked below is 800.
		Assert.Equal("500", Text("ItemShopPanel/InforPanel/priceLbl"));
		con.Run("click InforPanel/BuyBtn", "frames 5", "click Items/ItemBtn14", "frames 5");
		Assert.Equal("300", Text("ItemShopPanel/InforPanel/priceLbl"));
		con.Run("click InforPanel/BuyBtn", "frames 5");
		Assert.Equal(money - 800, Money());
		Assert.Equal("1", Text("Items/ItemBtn13/countLbl"));
		// The bought item shows its count both in the shop and in the state panel.
		Assert.Equal("1", Text("MyStatePanel/ItemBtn5/CountLbl"));

		con.Run("click Items/ItemBtn18", "frames 5", "click GiftBtns/GoldOpen", "wait 2");
		// Opening the box with gold costs 5000 on top of the earlier 800, giving 5800 in total.
		// The box count falls from 1 to 0.
		Assert.Equal(money - 5800, Money());
		Assert.Equal("0", Text("Items/ItemBtn18/countLbl"));
		string prizes = con.Run("show GiftBoxPanel");
		// Splitting on the prize prefix gives one more piece than there are matches, so 4 pieces
		// means exactly 3 prize labels.
		Assert.Equal(3, prizes.Split("CountLbl \"+ ").Length - 1);
		// The item counts are snapshotted before quitting and must match exactly after the
		// restart.
		string counts = Counts();
		con.Run("quit");

		con = Home(data);
		con.Run("click ItemShopBtn", "frames 40");
		Assert.Equal(counts, Counts());
	}

	static string Counts()
	{
		string s = "";
		// Joins the count labels of items 11 to 18, each followed by a space, into one string of
		// eight values. Any single changed count therefore changes the result.
		for (int i = 11; i <= 18; i++) s += Text("Items/ItemBtn" + i + "/countLbl") + " ";
		return s;
	}

	[Fact]
	public void ShortfallsOpenTheirPopupAndRealMoneyGrantsNothing()
	{
		HostConsole con = Home(TestHost.NewDataFolder());
		con.Run("click ItemShopBtn", "frames 40", "click Items/ItemBtn17", "frames 5");
		int cash = Cash(), money = Money();
		// The test's premise: a fresh profile's money is below item 17's price, so the buy has to
		// fall short.
		Assert.True(money < int.Parse(Text("ItemShopPanel/InforPanel/priceLbl")));
		con.Run("click InforPanel/BuyBtn", "frames 5");
		Assert.Equal(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_MoneyPurchase));
		// The shortfall opens the money popup and charges nothing, so no item is granted either.
		Assert.Equal(money, Money());
		Assert.Equal("0", Text("Items/ItemBtn17/countLbl"));

		con.Run("click MoneyPurchasePanel/BuyBtn0", "frames 5");	// 8000 money for 10 cash
		Assert.Equal(cash - 10, Cash());
		Assert.Equal(money + 8000, Money());
		con.Run("click MoneyPurchasePanel/BuyBtn0", "frames 5");	// no cash left: to the cash popup
		Assert.Equal(EUIPanelState.eUIPS_Popup, UIControl.GetPanelState((int)EUIPanel.eUIP_CashPurchase));
		// Opening the cash popup turns the money popup off, so the two are never shown at once.
		Assert.Equal(EUIPanelState.eUIPS_Off, UIControl.GetPanelState((int)EUIPanel.eUIP_MoneyPurchase));
		con.Run("click CashPurchasePanel/BuyBtn3", "frames 30");	// real money: the billing glue does not pay
		// The real-money button leaves cash unchanged; only the log line records the attempt.
		Assert.Equal(cash - 10, Cash());
		Assert.Contains("[Log] Talkingdata: BuyCoin 3: not paid", EngineHost.Log);
	}

	[Fact]
	public void PurchaseHistoryListsEachPurchase()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data);
		// Gives cash so that the coin purchase that follows can be paid. Both purchases must then
		// survive the restart in the history list.
		PaidCash(1);
		con.Run("click MenuButtonPanel/CoinBtn", "frames 5", "click CoinPurchasePanel/BuyBtn0", "frames 5");
		con.Run("quit");

		con = Home(data);
		con.Run("click TranBtn", "frames 40");
		string list = con.Run("show TransactionInfoPanel");
		Assert.Contains("tranLbl \"购买宝石成功\"", list);
		Assert.Contains("tranLbl \"购买鞋子成功\"", list);
	}

	// ------------------------------------------------------------------ rules
	[Fact]
	public void CardBuyButtonEquipsAndKeepsTheCharacter()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data);
		PaidCash(0);
		// The card's own buy button buys the character and also equips it, without opening the
		// popup.
		con.Run("click CharShopBtn", "frames 40", "click CharItem(Clone)/BeforePurchase/BuyBtn#1", "frames 5");
		Assert.Contains("Char2", con.Run("show MyStatePanel/CharBtn"));
		con.Run("quit");

		con = Home(data);
		Assert.Contains("Char2", con.Run("show MyStatePanel/CharBtn"));
		con.Run("click CharShopBtn", "frames 40");
		string card = con.Run("show CharItem(Clone)#1");	// the equipped card comes first
		Assert.Contains("nameLbl \"兔精灵爱丽丝\"", card);
		// After the restart the equipped character's card shows its selected button.
		Assert.Contains("SelectedBtn", card);
	}

	[Fact]
	public void PetCardBuyButtonKeepsThePet()
	{
		string data = TestHost.NewDataFolder();
		HostConsole con = Home(data);
		con.Run("click FriendShopBtn", "frames 40", "click FriendItem(Clone)/BeforePurchase/BuyBtn#1", "frames 5");
		// The pet card's buy button leaves the pet owned at level 1.
		Assert.Contains("levelLbl \"等级 1\"", con.Run("show FriendItem(Clone)#1"));
		con.Run("quit");

		con = Home(data);
		con.Run("click FriendShopBtn", "frames 40");
		Assert.Contains("levelLbl \"等级 1\"", con.Run("show FriendItem(Clone)#1"));
	}

	[Fact]
	public void PetAbilityRaiseChargesThePriceShown()
	{
		HostConsole con = Home(Profile("FirstGame", 0, "PlayerLevel0", 1, "PetLevel0", 1, "PetAbilityType0", 9, "PetAbilityValue0", 3));
		con.Run("click FriendShopBtn", "frames 40", "click FriendItem(Clone)#1", "frames 5");
		int cash = Cash();
		// The raise is priced from the current value, so buying it moves the value from 3 to 4.
		Assert.Equal("6", Text("FriendLevelUpPanel/AfterState/CashBtn/PriceLbl"));	// 2 a step, times the value 3
		con.Run("click FriendLevelUpPanel/AfterState/CashBtn", "frames 5");
		Assert.Equal(cash - 6, Cash());
		// With the value now 4, the next raise costs 2 × 4 = 8.
		Assert.Equal("8", Text("FriendLevelUpPanel/AfterState/CashBtn/PriceLbl"));
	}

	[Fact]
	public void WeaponUpgradeInTheItemShopIsKept()
	{
		// The profile equips character 2 at level 1. The weapon's level-up price below, 600, is
		// read for that character.
		string data = Profile("FirstGame", 0, "PlayerLevel0", 1, "PlayerLevel1", 1, "EquipedCharType", 2);
		HostConsole con = Home(data);
		// The weapon button opens the character popup first; it is closed so that the item shop's
		// info panel can be read.
		con.Run("click ItemShopBtn", "frames 40", "click Items/WeaponBtn", "frames 5", "click CharLevelUpPanel/CloseBtn", "frames 5");
		int money = Money();
		Assert.Equal("600", Text("ItemShopPanel/InforPanel/priceLbl"));
		con.Run("click InforPanel/BuyBtn", "frames 5");
		Assert.Equal(money - 600, Money());
		// The weapon level rises from 1 to 2 for 600 money, and the restart must still show level
		// 2.
		Assert.Equal("Lv. 2", Text("Items/WeaponBtn/levelLbl"));
		con.Run("quit");

		con = Home(data);
		con.Run("click ItemShopBtn", "frames 40");
		Assert.Equal("Lv. 2", Text("Items/WeaponBtn/levelLbl"));
	}
}

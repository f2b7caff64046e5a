/// <summary>
/// Steps of the home-screen tutorial, sent to its GotoTutorial(int). The steps are even numbers;
/// the others are sent as literals.
/// </summary>
public class GameDefine
{
	public enum eTutorialStep
	{
		// After 4 (FriendShopPanelUpgradeBtn): the pet's bonus ability was rerolled.
		Upgrade_End			= 6,
		// The ability-changed popup was confirmed; 10 (ClosePopupBtn) closes the pet panel.
		Ability_Confirm		= 8,
	}
}

/// <summary>
/// Home tutorial steps by number.
/// </summary>
public enum TUTORIAL
{
	TUT_STEP26		= 26,
}

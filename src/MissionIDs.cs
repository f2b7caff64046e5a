/// <summary>
/// Mission ids that a shop sends to MissionDetailPanel.InitPopupPanel(int missionID) after a
/// purchase, to refresh and pay out the missions it may have completed. Cash was spent, so they
/// are ScriptInfo's two spend-cash missions, sent 15 then 14 as FriendShopBuyBtn does.
/// </summary>
public enum EMissionID
{
	eMI_ProfitAmountCount	= 15,
	eMI_ItemCounts			= 14,
}

/// <summary>
/// The same refresh as EMissionID, sent by BuyBtn after a weapon upgrade or item purchase.
/// </summary>
public enum eUIPopupList
{
	eUIPOPUP_ConfirmWeaponEvolution	= 15,
	eUIPOPUP_ConfirmWeaponLevelUp	= 14,
}

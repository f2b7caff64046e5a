// The namespace that CardPanelCardBtn, FriendLevelUpPanel and FriendLevelUpPanelBuyBtn import.
// What they took from it stands in the global namespace: EAwardType, ShopFriendPriceInfo and
// EItemValueType.
namespace NaGUIInfo
{
}

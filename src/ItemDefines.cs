/// <summary>
/// Item type ids of the inventories and script tables; 0 is an unset entry.
/// </summary>
public enum EItemType
{
	EIT_None		= 0,
}

/// <summary>
/// The consumables that ScriptInfo's event-award and attendance tables give, as the shop's item
/// ids. The tables name them by another game's items, so the ids go in the tables' order from
/// 0x30001 (see eUseItemType and ShopInfo's consumables); 0x30008, the gift box, is not given.
/// </summary>
public enum KIND_ITEM
{
	KIND_MAGIC_CUP		= 0x30001,
	KIND_BICYCLE		= 0x30002,
	KIND_CROSS_BOW		= 0x30003,
	KIND_NYANCHESB		= 0x30004,
	KIND_GOLDEN_KEY		= 0x30005,
	KIND_MAGIC_BROOM	= 0x30006,
	KIND_CUBE			= 0x30007,
}

/// <summary>
/// Indexes of FriendInventory.mEquipedFriendType, the pet equip slots; eFE_Max is the slot count.
/// </summary>
public enum EFriendEquip
{
	eFE_1st		= 0,
	eFE_2nd,
	eFE_Max
}

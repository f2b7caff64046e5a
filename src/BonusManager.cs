/*
 * Rebuilds the global bonus totals from scratch. It resets them, takes the record bonus of the
 * player's current level, and adds the special ability of the equipped character row that matches
 * both its type and level. It then adds score and experience bonuses from each equipped friend
 * slot. If the level row cannot be found, it returns at once and the totals stay at their reset
 * values.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{

    public static void UpdateBonusInfo()
    {
        // mInfo is reused as the output buffer for the character lookup and then for each friend
        // lookup.
        InvenItemInfo mInfo = new InvenItemInfo();
        int friendType = (int)eFriendType.None;

        PlayerLevelInfo mPlayerLevelInfo = new PlayerLevelInfo();

        MyInfo.gBonusInfo.Reset();

        // Returning here also skips the character and friend bonuses.
        if (ShopInfo.GetScriptPlayerLevelInfo(MyInfo.gUserInfo.GetLevel(), mPlayerLevelInfo) == false)
            return;

        // Assigned rather than added, so this is the base that the later record bonuses add to.
        MyInfo.gBonusInfo.mRecordUp = mPlayerLevelInfo.mAwardRecordBonus;

        //장착하고 있는 총의 특수 능력 체크
        if (MyInfo.gCharInventory.GetEquipedCharInfo(mInfo) == true)
        {
            for (int cnt = 0; cnt < GameSceneInfo.BulletInfoTable.Length; cnt++)
            {
                // The level is read from mCnt. Every matching row adds its ability, so a duplicate
                // row would count twice.
                if (GameSceneInfo.BulletInfoTable[cnt].playerType == mInfo.mType && GameSceneInfo.BulletInfoTable[cnt].level == mInfo.mCnt)
                {
                    switch (mInfo.mType)
                    {
                        case (int)ePlayerType.Normal:	//경험치 10% 획득
                            MyInfo.gBonusInfo.mExpUp = MyInfo.gBonusInfo.mExpUp + GameSceneInfo.BulletInfoTable[cnt].specialAbility;
                            break;
                        // Rabbit and Witch rows match but add nothing.
                        case (int)ePlayerType.Rabbit:	//없음
                            break;
                        case (int)ePlayerType.Elf:	//경험치 20% 획득
                            MyInfo.gBonusInfo.mExpUp = MyInfo.gBonusInfo.mExpUp + GameSceneInfo.BulletInfoTable[cnt].specialAbility;
                            break;
                        case (int)ePlayerType.Witch:	//없음
                            break;
                        case (int)ePlayerType.Princess:	//스코어 보너스 5%
                            MyInfo.gBonusInfo.mRecordUp = MyInfo.gBonusInfo.mRecordUp + GameSceneInfo.BulletInfoTable[cnt].specialAbility;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        for (int i = 0; i < (int)EFriendEquip.eFE_Max; i++)
        {
            friendType = MyInfo.gFriendInventory.mEquipedFriendType[i];
            if (friendType != (int)eFriendType.None)
            {
                // Slots whose friend has no inventory entry are skipped.
                if (MyInfo.gFriendInventory.GetInfo(friendType, mInfo) == false)
                    continue;

                // The bonus value is a 1-based level, so a value of 1 reads level[0]. It must be
                // at least 1 and within the table length. The rows run in type order from type 1.
                int value01 = mInfo.mBonusAbilityValue;
                // Example: with IncScore and a value of 3, this adds
                // FriendAbilityInfoTable[IncScore - 1].level[2].
                if ((int)eFriendAbility.IncScore == mInfo.mBonusAbilityType)
                    MyInfo.gBonusInfo.mRecordUp = MyInfo.gBonusInfo.mRecordUp + GameSceneInfo.FriendAbilityInfoTable[(int)eFriendAbility.IncScore - 1].level[value01 - 1];

                // The two checks are independent, but a friend holds one ability type, so at most
                // one of them applies.
                if ((int)eFriendAbility.IncExp == mInfo.mBonusAbilityType)
                    MyInfo.gBonusInfo.mExpUp = MyInfo.gBonusInfo.mExpUp + GameSceneInfo.FriendAbilityInfoTable[(int)eFriendAbility.IncExp - 1].level[value01 - 1];
            }
        }

		Define.LOG("1mRecordUp="+MyInfo.gBonusInfo.mRecordUp);
		Define.LOG("1mExpUp="+MyInfo.gBonusInfo.mExpUp);
	}
}

/*
 * Runs the money-priced bonus-ability roll for the friend chosen in friendLevelUpPanel. OnClick
 * checks the player's balance and sends them to the money link if it is short; otherwise it calls
 * OnYes. OnYes looks up the friend in the inventory and rolls a random value from 0 to 999 to pick
 * a bonus ability. It then either sends an upgrade request when networking is on, or applies the
 * result locally. Applying it locally updates the friend inventory, stores the result in
 * PlayerPrefs through SavePetInfo and raises the bonus-ability-changed UI event; only the
 * non-tutorial local path subtracts money.
 */
using Boo.Lang;
using UnityEngine;

public class FriendLevelUpPanelMoneyBtn : MonoBehaviour
{
    public FriendLevelUpPanel friendLevelUpPanel;
    public GameObject tutorial;

    public virtual void OnClick()
    {
        // A price of zero skips the balance check. During the tutorial the check is also skipped,
        // so the step can go on without enough money.
        if (Define.PRICE_FRIEND_BONUSABILITY_UP_MONEY != 0 && MyInfo.gUserInfo.GetMoney() < Define.PRICE_FRIEND_BONUSABILITY_UP_MONEY && !LogMsgPanel.IsTeaching)
        {
            UIControl.OnLinkMoney();
            return;
        }
        OnYes();
    }

    public virtual void OnYes()
    {
        InvenItemInfo invenItemInfo = new InvenItemInfo();
        if (!MyInfo.gFriendInventory.GetInfo(friendLevelUpPanel.friendType, invenItemInfo))
            return;
        BonusAbilityInfo bonusAbilityInfo = new BonusAbilityInfo();
        // Random.Range with int arguments excludes the upper bound, so the roll is 0 to 999. If
        // the lookup fails, the method returns and the ability stays as it was.
        if (!ScriptInfo.GetBonusAbilityInfoForFriend(Random.Range(0, 1000), bonusAbilityInfo, invenItemInfo.mBonusAbilityType))
            return;
        // On the network path this method changes no local state and subtracts no money.
        if (MyInfo.gUseNetwork)
            MyInfo.gPacketProcess.send_CS_R_UPGRADE_BONUS_ABILITY(friendLevelUpPanel.friendType, bonusAbilityInfo.mType, bonusAbilityInfo.mValue, 0, Define.PRICE_FRIEND_BONUSABILITY_UP_MONEY);
        else if (tutorial != null && LogMsgPanel.IsTeaching)
        {
            // The tutorial path advances the tutorial to its upgrade-end step and then applies the
            // ability without charging money.
            tutorial.SendMessage("GotoTutorial", (object) GameDefine.eTutorialStep.Upgrade_End);
            MyInfo.gFriendInventory.UpdateBonusAbility(friendLevelUpPanel.friendType, bonusAbilityInfo.mType, bonusAbilityInfo.mValue);
            SavePetInfo(friendLevelUpPanel.friendType, bonusAbilityInfo);
            UIControl.OnPacketEvent("OnUpdateBonusAbilityChanged");
        }
        else
        {
            MyInfo.gUserInfo.SubtractMoney(Define.PRICE_FRIEND_BONUSABILITY_UP_MONEY);
            MyInfo.gFriendInventory.UpdateBonusAbility(friendLevelUpPanel.friendType, bonusAbilityInfo.mType, bonusAbilityInfo.mValue);
            SavePetInfo(friendLevelUpPanel.friendType, bonusAbilityInfo);
            UIControl.OnPacketEvent("OnUpdateBonusAbilityChanged");
        }
    }

    public virtual void SavePetInfo(int type, BonusAbilityInfo info)
    {
        // Each of the twelve listed friend types maps to a PlayerPrefs slot from 0 to 11; any
        // other type keeps 0 and so writes to slot 0. For example, 65552 gives slot 9, so the keys
        // are PetAbilityType9 and PetAbilityValue9.
        int num = 0;
        switch (type)
        {
            case 65537:
                num = 0;
                break;
            case 65538:
                num = 1;
                break;
            case 65539:
                num = 2;
                break;
            case 65540:
                num = 3;
                break;
            case 65541:
                num = 4;
                break;
            case 65542:
                num = 5;
                break;
            case 65543:
                num = 6;
                break;
            case 65544:
                num = 7;
                break;
            case 65545:
                num = 8;
                break;
            case 65552:
                num = 9;
                break;
            case 65553:
                num = 10;
                break;
            case 65554:
                num = 11;
                break;
        }

        PlayerPrefs.SetInt("PetAbilityType" + num, info.mType);
        PlayerPrefs.SetInt("PetAbilityValue" + num, info.mValue);
    }
} // class FriendLevelUpPanelMoneyBtn

/*
 * Shows a mission's first award and grants it. InitPopupPanel loads the mission by id and has
 * SetInfo choose the icon atlas, sprite and caption from the award type. It then passes that same
 * first award's type and value to RewardManager.Apply with a count of 1. Only mAward[0] is shown
 * or granted here.
 */
using UnityEngine;

public class MissionAwardPanel : MonoBehaviour
{
    public UISprite awardImg;
    public UILabel awardDescLbl;
    public UIAtlas iconAtlas01;
    public UIAtlas iconAtlas02;

    public virtual void InitPopupPanel(int missionID)
    {
        MissionInfo missionInfo = new MissionInfo();
        if (!ScriptInfo.gMissionMgr.GetMisssionInfo(missionID, missionInfo))
            return;
        SetInfo(missionInfo);
        // The reward is applied even when SetInfo found nothing to display for it, because
        // SetInfo's outcome is not checked.
        RewardManager.Apply(missionInfo.mAward[0].mType, missionInfo.mAward[0].mValue, 1);
    }

    public virtual void SetInfo(MissionInfo missionInfo)
    {
        int mType = missionInfo.mAward[0].mType;
        int mValue = missionInfo.mAward[0].mValue;
        // Types 1, 3, 4 and 5 treat mValue as an amount shown as "+ n", so 250 shows as "+ 250".
        // Type 2 treats mValue as an item or friend id and shows that entry's icon and name. Any
        // other type leaves the sprite and caption unchanged.
        switch (mType)
        {
            case 1:
                awardImg.atlas = iconAtlas01;
                awardImg.spriteName = "MoneyPurchseIconImg3";
                awardDescLbl.text = mValue.ToString("+ #0");
                break;
            case 2:
                // Item ids are checked before friend ids. An id that is neither, or that has no
                // shop data, leaves the display as it was.
                if (ScriptInfo.IsItem(mValue))
                {
                    ScriptItemInfo scriptItemInfo = new ScriptItemInfo();
                    if (!ShopInfo.GetScriptItemInfo(mValue, scriptItemInfo))
                        break;
                    awardImg.atlas = iconAtlas01;
                    awardImg.spriteName = scriptItemInfo.mIconSpriteName;
                    awardDescLbl.text = scriptItemInfo.mName;
                    break;
                }
                else
                {
                    if (!ScriptInfo.IsFriend(mValue))
                        break;
                    ScriptFriendInfo scriptFriendInfo = new ScriptFriendInfo();
                    if (!ShopInfo.GetScriptFriendInfo(mValue, scriptFriendInfo))
                        break;
                    awardImg.atlas = iconAtlas01;
                    awardImg.spriteName = scriptFriendInfo.mIconSpriteName;
                    awardDescLbl.text = scriptFriendInfo.mName;
                    break;
                }
            case 3:
                awardImg.atlas = iconAtlas01;
                awardImg.spriteName = "CashPurchseIconImg2";
                awardDescLbl.text = mValue.ToString("+ #0");
                break;
            case 4:
                awardImg.atlas = iconAtlas02;
                awardImg.spriteName = "Icon18";
                awardDescLbl.text = mValue.ToString("+ #0");
                break;
            case 5:
                awardImg.atlas = iconAtlas01;
                awardImg.spriteName = "ShopItemIcon10";
                awardDescLbl.text = mValue.ToString("+ #0");
                break;
        }
    }
} // class MissionAwardPanel

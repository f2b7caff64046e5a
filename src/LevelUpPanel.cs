/*
 * Fills the level-up popup with the reward data for the player's current level each time the panel
 * fades in. If no data is found for that level, UpdateInfo returns and the labels keep their old
 * text.
 */
using Boo.Lang;
using UnityEngine;

public class LevelUpPanel : MonoBehaviour
{
    public UILabel levelLbl;
    public UILabel cashLbl;
    public UILabel moneyLbl;
    public UILabel scoreBonusLbl;

    public virtual void OnFadeIn()
    {
        UpdateInfo();
    }

    public virtual void UpdateInfo()
    {
        PlayerLevelInfo playerLevelInfo = new PlayerLevelInfo();
        if (!ShopInfo.GetScriptPlayerLevelInfo(MyInfo.gUserInfo.GetLevel(), playerLevelInfo))
            return;
        // The "#0" format prints whole numbers with at least one digit, so 0 prints as 0 and 1500
        // as 1500. The record bonus gets a percent sign added.
        levelLbl.text = playerLevelInfo.mLevel.ToString("#0");
        cashLbl.text = playerLevelInfo.mAwardCash.ToString("#0");
        moneyLbl.text = playerLevelInfo.mAwardMoney.ToString("#0");
        scoreBonusLbl.text = playerLevelInfo.mAwardRecordBonus.ToString("#0") + "%";
    }
} // class LevelUpPanel

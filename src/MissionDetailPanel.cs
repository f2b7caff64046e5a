/*
 * Opens a mission's detail view. It loads the mission, reads the PlayerPrefs progress counter that
 * matches the condition type, marks the mission complete once progress reaches the target, and
 * passes the progress to the text form or the image form depending on whether the mission has a
 * description URL. Completion is tracked by a PlayerPrefs "Receive" flag for each mission id, so
 * the reward hand-off and counter updates run once per completion; while progress is below target
 * the flag is reset to 0. CheckMissonComplete has an empty body.
 */
using UnityEngine;

public class MissionDetailPanel : MonoBehaviour
{
    public MissionDetailPanelForm textForm;
    public MissionDetailPanelForm imageForm;
    public UISprite completedImgSpr;
    public GameObject missionReceive;

    public static void CheckMissonComplete(int mission)
    {
    }

    public virtual void InitPopupPanel(int missionID)
    {
        MissionInfo missionInfo = new MissionInfo();
        MissionReceive missionReceive = null;
        int progressValue = 0;
        if (!ScriptInfo.gMissionMgr.GetMisssionInfo(missionID, missionInfo))
            return;
        // PlayerPrefs.GetInt returns 0 for a key that was never written. Condition types not
        // listed here leave progressValue at 0, so those missions show as complete only when their
        // target is 0 or less.
        switch (missionInfo.mCondition.mType)
        {
            case 2:
                progressValue = PlayerPrefs.GetInt("mDistanceCount");
                break;
            case 4:
                progressValue = PlayerPrefs.GetInt("mTotalPlayCnt");
                break;
            case 11:
                progressValue = PlayerPrefs.GetInt("mBossSuccessCount");
                break;
            case 13:
                progressValue = PlayerPrefs.GetInt("mTotalMoney");
                break;
            case 14:
                progressValue = PlayerPrefs.GetInt("mItemSlow");
                break;
            case 20:
                progressValue = PlayerPrefs.GetInt("mCompleted");
                break;
            case 15:
                progressValue = PlayerPrefs.GetInt("mItemMeteo");
                break;
            case 16:
                progressValue = PlayerPrefs.GetInt("mItemChange");
                break;
            case 17:
                progressValue = PlayerPrefs.GetInt("mItemRobrn");
                break;
            case 18:
                progressValue = PlayerPrefs.GetInt("mItemRunsh");
                break;
            case 19:
                progressValue = PlayerPrefs.GetInt("mUseCash");
                break;
            case 21:
                progressValue = PlayerPrefs.GetInt("mAliceNum");
                break;
            case 22:
                progressValue = PlayerPrefs.GetInt("mFriendNum");
                break;
        }
        // Reaching the target exactly counts as complete, so a target of 10 with a counter of 10
        // is complete.
        if (missionInfo.mCondition.mValue <= progressValue)
        {
            completedImgSpr.gameObject.SetActive(true);
            // The first open after completion sets the flag to 1 and hands off the reward; later
            // opens only show the completed sprite.
            if (PlayerPrefs.GetInt("Receive" + missionInfo.mID) == 0)
            {
                PlayerPrefs.SetInt("Receive" + missionInfo.mID, 1);
                // This local variable shadows the field. this.missionReceive is the GameObject,
                // and the local is its MissionReceive component.
                missionReceive = this.missionReceive.GetComponent<MissionReceive>();
                if (missionReceive != null)
                    missionReceive.SetInfo(missionInfo);
                // SendMessage with no options uses RequireReceiver, so the missionReceive object
                // is expected to have an OnClick handler.
                this.missionReceive.SendMessage("OnClick");
                // Ids up to 9 add to CompleteMissionCount and higher ids add to mCompleted.
                // Condition type 20 reads mCompleted, so completing a mission above 9 can advance
                // missions of that type.
                if (missionInfo.mID <= 9)
                    PlayerPrefs.SetInt("CompleteMissionCount", PlayerPrefs.GetInt("CompleteMissionCount") + 1);
                if (missionInfo.mID > 9)
                    PlayerPrefs.SetInt("mCompleted", PlayerPrefs.GetInt("mCompleted", 0) + 1);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Receive" + missionInfo.mID, 0);
            completedImgSpr.gameObject.SetActive(false);
        }
        // An empty description URL picks the text form; any other URL picks the image form, whose
        // SetInfo then skips the description and awards.
        if (missionInfo.mDescUrl == string.Empty)
        {
            textForm.gameObject.SetActive(true);
            imageForm.gameObject.SetActive(false);
            textForm.SetInfo(missionInfo, progressValue);
        }
        else
        {
            textForm.gameObject.SetActive(false);
            imageForm.gameObject.SetActive(true);
            imageForm.SetInfo(missionInfo, progressValue);
        }
    }
} // class MissionDetailPanel

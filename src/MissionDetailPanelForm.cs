/*
 * Fills one layout of the mission detail popup with the title and a percentage of progress. For
 * missions without a description URL it also fills the description text and up to three centered
 * award slots. Both SetInfo overloads do the same work; one reads progress from a ProgressMission
 * and the other from a plain int. LoadWWWImage is a coroutine that downloads an image into
 * descImgTex, so it has to be started with StartCoroutine.
 */
using System.Collections;
using UnityEngine;

public class MissionDetailPanelForm : MonoBehaviour
{
    public UILabel titleLbl;
    public UITexture descImgTex;
    public UILabel descLbl;
    public UILabel progressLbl;
    public MissionPanelAward[] award;

    public virtual void SetInfo(MissionInfo missionInfo, ProgressMission progressInfo)
    {
        // Every award slot is hidden first, so slots filled for an earlier mission do not stay
        // visible.
        for (int index = 0; index < award.Length; ++index)
            award[index].gameObject.SetActive(false);
        titleLbl.text = missionInfo.mTitle;
        float num1 = progressInfo.mValue * 100 / missionInfo.mCondition.mValue;
        if (100.0 < num1)
            num1 = 100f;
        progressLbl.text = num1.ToString("#0") + "%";
        if (missionInfo.mDescUrl != string.Empty)
            return;
        descLbl.text = missionInfo.mDesc;
        int num2 = 0;
        for (int index = 0; index < missionInfo.mAward.Length && missionInfo.mAward[index].mType != 0; ++index)
        {
            award[index].gameObject.SetActive(true);
            award[index].SetInfo(missionInfo.mAward[index]);
            ++num2;
        }

        ArrangeAwards(num2);
    }

    public virtual void SetInfo(MissionInfo missionInfo, int progressValue)
    {
        for (int index = 0; index < award.Length; ++index)
            award[index].gameObject.SetActive(false);
        titleLbl.text = missionInfo.mTitle;
        // The math is done in integers before the result becomes a float, so the percentage is
        // truncated. Progress 7 of 20 gives 700 / 20 = 35, and progress 30 of 20 gives 150, which
        // is then clamped to 100. The target must be nonzero.
        float num1 = progressValue * 100 / missionInfo.mCondition.mValue;
        if (100.0 < num1)
            num1 = 100f;
        progressLbl.text = num1.ToString("#0") + "%";
        if (missionInfo.mDescUrl != string.Empty)
            return;
        descLbl.text = missionInfo.mDesc;
        int num2 = 0;
        // Awards are read until the first one whose type is 0, which ends the list. The award
        // array needs at least as many slots as there are awards shown.
        for (int index = 0; index < missionInfo.mAward.Length && missionInfo.mAward[index].mType != 0; ++index)
        {
            award[index].gameObject.SetActive(true);
            award[index].SetInfo(missionInfo.mAward[index]);
            ++num2;
        }

        ArrangeAwards(num2);
    }

    /// <summary>
    /// Centers one to three visible slots around x = 0, 140 apart for two and 120 apart for three.
    /// Any other count leaves the positions unchanged.
    /// </summary>
    private void ArrangeAwards(int count)
    {
        if (count == 1)
        {
            SetAwardX(0, 0);
        }
        else if (count == 2)
        {
            SetAwardX(0, -70);
            SetAwardX(1, 70);
        }
        else if (count == 3)
        {
            SetAwardX(0, -120);
            SetAwardX(1, 0);
            SetAwardX(2, 120);
        }
    }

    private void SetAwardX(int index, float x)
    {
        Vector3 localPosition = award[index].transform.localPosition;
        localPosition.x = x;
        award[index].transform.localPosition = localPosition;
    }

    public virtual IEnumerator LoadWWWImage(string url)
    {
        // An empty url ends the coroutine without touching the texture.
        if (url.Length == 0)
            yield break;
        WWW www = new WWW(url);
        // Yielding the WWW pauses the coroutine until the download has finished.
        yield return www;
        descImgTex.mainTexture = www.texture;
        descImgTex.enabled = true;
    }
} // class MissionDetailPanelForm

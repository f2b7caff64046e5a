/*
 * Fills a loading screen with a random game tip and the saved mission descriptions when it fades
 * in. After its animation ends, it counts down three seconds and loads the PlayStage scene.
 * OnAnimationEnd must run before Update starts the countdown.
 */
using UnityEngine;

[System.Serializable]
public class GameLoadingPanel : MonoBehaviour
{
    public UISprite inforImg;
    public UILabel descLbl;
    public UILabel missionDescLbl;
    
    [HideInInspector]
    public bool bStarted;
    [HideInInspector]
    public float curLifeTime;
    
    virtual public void OnFadeIn()
    {
        // Random.Range with ints excludes the upper bound, so the index stays inside
        // gLoadingGameTip. The list must not be empty.
        int gameTipIndex = Random.Range(0,ShopInfo.gLoadingGameTip.Count);
        inforImg.spriteName = ShopInfo.gLoadingGameTip[gameTipIndex].mSpriteName;

        inforImg.MakePixelPerfect();

        descLbl.text = ShopInfo.gLoadingGameTip[gameTipIndex].mTipMsg;

        SetMissinDesc();
    }

    virtual public void SetMissinDesc()
    {
        // One MissionInfo is reused for all three lookups. A failed lookup leaves the label text
        // from the earlier step unchanged.
        MissionInfo mInfo = new MissionInfo();

        // Three saved mission numbers, each defaulting to 0, are looked up in order. The first
        // replaces the label text and the others are appended on new lines.
        int playerPrefsNumber = PlayerPrefs.GetInt("MissionDistanceNumber",0);

        if(ScriptInfo.gMissionMgr.GetMisssionInfo(playerPrefsNumber,mInfo))
            missionDescLbl.text = mInfo.mDesc;
       
        playerPrefsNumber = PlayerPrefs.GetInt("MissionBoosNumber",0);

        if(ScriptInfo.gMissionMgr.GetMisssionInfo(playerPrefsNumber,mInfo))
            missionDescLbl.text += "\n" + mInfo.mDesc;

        playerPrefsNumber = PlayerPrefs.GetInt("MissionItemNumber",0);

        if(ScriptInfo.gMissionMgr.GetMisssionInfo(playerPrefsNumber,mInfo))
            missionDescLbl.text += "\n" + mInfo.mDesc;
    }
    virtual public void OnAnimationEnd()
    {
        SystemLog.AddLog("开始.");
        bStarted = true;
        curLifeTime = 3; // 3 second
    }
	virtual public void Update()
	{
        if(bStarted)
        {
            curLifeTime -= Time.deltaTime;
            // For example, with curLifeTime at 3 and 60 frames per second, the countdown passes
            // zero after about 180 frames and the scene load begins.
            if(curLifeTime < 0)
            {
                Application.LoadLevel("PlayStage");
            }
        }
	}

   virtual public void Main() { }

}

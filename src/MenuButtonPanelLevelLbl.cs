/*
 * Animates the player's level label, percent label and experience gauge. Update watches MyInfo for
 * experience or level changes, CheckExp computes the target fill and how many level-ups to spin
 * through, and UpdateInfo advances the gauge each frame until it reaches the target. localLevel
 * and localExp hold the last values seen.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MenuButtonPanelLevelLbl : MonoBehaviour
{
    public UILabel levelLbl;
    public UILabel expLbl;
    public UIFilledSprite expGageSpr;
    public int localLevel;
    public int localExp;

    public float localTemp;
    public bool localAnimation;
    public int localSpinCnt;
    public float localTargetExpRate;

    public float localMaxExp;

    public MenuButtonPanelLevelLbl()
    {
     
    }
    
    virtual public void Awake()
    {        
        localLevel = 0;
        localMaxExp = 10000;
        localAnimation = false;          
    }
    
    virtual public void Update()
    {
        if(!HomeSceneMain.DoUpdate())
            return;

        if(localAnimation)
        {
            UpdateInfo();
        }
        else
        {
            // Changes are checked only while no animation is running; CheckExp would return early
            // during an animation anyway.
            if(localExp != MyInfo.gUserInfo.mExp)
            {
                CheckExp();
                localExp = MyInfo.gUserInfo.mExp;
            }

            if(localLevel != MyInfo.gUserInfo.GetLevel())
            {
                CheckExp();
                localLevel = MyInfo.gUserInfo.GetLevel();
            }
        }

    }

    virtual public void UpdateInfo()
    {
        // The fill grows by fixedDeltaTime per rendered frame, so a full sweep takes about
        // 1/fixedDeltaTime frames, for example 50 frames at Unity's default of 0.02.
        expGageSpr.fillAmount = expGageSpr.fillAmount + Time.fixedDeltaTime;
        
        // Each pending level-up sweeps the gauge from empty to full once. Only after all sweeps
        // does it stop at the target rate.
        if( 0 < localSpinCnt)
        {
            if(1 <= expGageSpr.fillAmount)
            {
                localSpinCnt--;                    
                expGageSpr.fillAmount =0;
            }
        }
        else if(localTargetExpRate <= expGageSpr.fillAmount)
        {
            localAnimation =false;
            localSpinCnt =0;
            expGageSpr.fillAmount =localTargetExpRate;
        }
        expLbl.text = expGageSpr.fillAmount.ToString("#0.%");
        // The level shown lags by the sweeps still pending. For example, going from level 5 to 7
        // gives localLevel 7 and localSpinCnt 2, so it shows 5, then 6, then 7.
        levelLbl.text = (localLevel - localSpinCnt).ToString("#0");
    }
    virtual public void CheckExp()
    {
        if(localAnimation)
            return;

        PlayerLevelInfo pLevelInfo = new PlayerLevelInfo();
        PlayerLevelInfo pBeforeLevelInfo = new PlayerLevelInfo();
        int _level = MyInfo.gUserInfo.GetLevel();
        // Both the previous and the current level entries must exist; if either lookup fails, no
        // animation starts.
        if(!ShopInfo.GetScriptPlayerLevelInfo(_level-1,pBeforeLevelInfo))
            return;

        if(!ShopInfo.GetScriptPlayerLevelInfo( _level ,pLevelInfo))
            return;
        
        // On the first check localLevel is still 0 from Awake, so no sweeps play and the gauge
        // moves straight toward the current rate.
        if(0 == localLevel)
            localSpinCnt =0;
        else if((localLevel< _level))
            localSpinCnt = (_level-localLevel);

        float maxExp = pLevelInfo.mExp;
        float beforeExp = pBeforeLevelInfo.mExp;

        // The target is the share of the current level's range already earned. For example, a
        // previous threshold of 1000, a current threshold of 2000 and 1500 experience give 0.5.
        localTargetExpRate = (MyInfo.gUserInfo.mExp-beforeExp)/(maxExp-beforeExp);
        localAnimation =true;
    }

   virtual public void Main() { }

}

/*
 * Shows the player's lifetime statistics from MyInfo.gUserInfo in ten labels when the panel fades
 * in, after playing its tween and forwarding the fade message to each object in notifyObj.
 */
using UnityEngine;

public class RecordPanel : MonoBehaviour {
	public GameObject animationObj;
	
	public GameObject[] notifyObj;
	
	public UILabel[] labelLblList;
	
	
	public void OnFadeIn()
	{
		UIButtonTween animation = null;
		
		if(null != animationObj)
		{
			animation = (UIButtonTween)animationObj.GetComponent(typeof(UIButtonTween));
		
			// If animationObj is set but has no UIButtonTween, fading in stops here, so children
			// aren't notified and labels aren't refreshed; a null animationObj skips only the
			// tween.
			if(animation == null)
				return;
			
			animation.Play(true);
		}
		
		for(int i = 0; i < notifyObj.Length; i++)
			notifyObj[i].SendMessage("OnFadeIn",SendMessageOptions.DontRequireReceiver);
		
		UpdateRecord();
	}
	
	public void OnFadeOut()
	{
		UIButtonTween animation = null;
		
		// Unlike fading in, fading out notifies nobody when there is no animationObj or no tween.
		if(null == animationObj)
			return;
		
		animation = (UIButtonTween)animationObj.GetComponent(typeof(UIButtonTween));
	
		if(animation == null)
			return;
		
		animation.Play(true);
		
		for(int i = 0; i < notifyObj.Length; i++)
			notifyObj[i].SendMessage("OnFadeOut",SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	public void UpdateRecord()
	{
		int temp = 0;
		
		// labelLblList needs at least ten entries, filled in fixed order; "#,#0" groups thousands,
		// so 1234567 becomes "1,234,567" and 0 stays "0".
		labelLblList[0].text = MyInfo.gUserInfo.mTotalPlayCnt.ToString("#,#0") + "局";
		labelLblList[1].text = MyInfo.gUserInfo.GetBestRecord().ToString("#,#0") + "分";
		labelLblList[2].text = MyInfo.gUserInfo.GetBestDistance().ToString("#,#0") + "分";
		labelLblList[3].text = MyInfo.gUserInfo.mTotalScore.ToString("#,#0") + "分";
		
		// The kill count is the sum of the six monster kill counters; the next total sums the four
		// boss successes.
		temp = MyInfo.gUserInfo.mEnlistedCardKill 
				+ MyInfo.gUserInfo.mDeathCardKill
				+ MyInfo.gUserInfo.mFrogKill
				+ MyInfo.gUserInfo.mDishKill
				+ MyInfo.gUserInfo.mEggKill
				+ MyInfo.gUserInfo.mJokerKill;
		labelLblList[4].text = temp.ToString("#,#0") + "杀";
		temp = MyInfo.gUserInfo.mBossQueenSuccess 
					 + MyInfo.gUserInfo.mBossRabbitSuccess 
					 + MyInfo.gUserInfo.mBossKingSuccess 
					 + MyInfo.gUserInfo.mBossBugSuccess;
		labelLblList[5].text = temp.ToString("#,#0") + "杀";
		labelLblList[6].text = MyInfo.gUserInfo.mTotalMoney.ToString("#,#0") + "分";
		labelLblList[7].text = MyInfo.gUserInfo.mExp.ToString("#,#0 P");
		labelLblList[8].text = MyInfo.gUserInfo.mFriendWinCnt.ToString("#,#0") + "名";
		labelLblList[9].text = MyInfo.gUserInfo.GetWeekBestRecord().ToString("#,#0") + "分";
	}
}

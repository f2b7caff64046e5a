using UnityEngine;

[System.Serializable]
public class RankUpPanel : MonoBehaviour {
	
	public	RankUpPanelRankBar		myRankBar;	
	public	RankUpPanelRankBar		friendRankBar;
	
	/// <summary>
	/// Rank가 나타날때 
	/// </summary>
	public virtual void OnFadeIn()
	{
		StartAnimation();	
	}
	
	/// <summary>
	/// 이런 방식은 널널 통신용이고 효율성은 고려하지 않음.
	/// </summary>
	/// <param name='myRankInfo'>
	/// My rank info.
	/// </param>
	/// <param name='friendRankInfo'>
	/// Friend rank info.
	/// </param>
	public virtual void SetInfo(RankInfo myRankInfo, RankInfo friendRankInfo)
	{
		// 나는 친구의 랭크보다 위로 이동해야된다.
		myRankInfo.mRank	= friendRankInfo.mRank;
		myRankBar.SetInfo(myRankInfo);
		
		// 친구는 랭크가 하나 밀려내려가야된다.
		// 실제 시스템에서는 미리 작업해봐도 상관은 없다.
		friendRankInfo.mRank	= friendRankInfo.mRank + 1;
		friendRankBar.SetInfo(friendRankInfo);
	}
	
	public virtual void StartAnimation()
	{
		UIButtonTween		buttonTween;
		
		buttonTween			= myRankBar.gameObject.GetComponent<UIButtonTween>();
		// Both bars play forward together; each needs a UIButtonTween.
		buttonTween.Play(true);
		
		buttonTween			= friendRankBar.gameObject.GetComponent<UIButtonTween>();
		buttonTween.Play(true);
	}
}

/*
 * Shows the invited-friend count and lights one check mark per milestone reached (1, 5, 10, 20 and
 * 30 invites), polling MyInfo.gUserInfo.mInviteFriendCnt every frame. When the count changes,
 * Update rewrites the label and calls UpdateState. OnUpdateInviteFriendCnt also fills an
 * EventAwardInfo and opens the award popup, but only when the count equals a milestone exactly.
 * OnAnimationEnd flips the attached UIButtonTween so that one play shows the panel and the next
 * hides it.
 */
using UnityEngine;

[System.Serializable]
public class InviteEventPanel : MonoBehaviour {
	
	public UILabel cntLbl;
	
	//Local
	public int localCnt = -1;
	
	//Child Obj
	public GameObject[] checkObj;
	
	//-1, 0 없음.
	public int checkCnt;
	
	//---------------------
	// MonoBehaviour 함수
	//---------------------
	public virtual void Start ()
	{
		for( int i=0; i<checkObj.Length; ++i )
		{
			checkObj[i].SetActive(false);
		}
	}//Start()
	
	
	public virtual void Update ()
	{

		if( localCnt != MyInfo.gUserInfo.mInviteFriendCnt )
		{
			localCnt = MyInfo.gUserInfo.mInviteFriendCnt;
			
			// Format "#0" keeps at least one digit, so a count of 0 shows "0" rather than an empty
			// label.
			cntLbl.text = localCnt.ToString("#0");

			UpdateState();
		}

	}//Update()
	
	
	public virtual void OnAnimationEnd ()
	{
		// At the end of a forward play this switches to Reverse so the next trigger plays
		// backward. At the end of a reverse play it restores Forward for the next opening and
		// hides the panel.
		if( AnimationOrTween.Direction.Forward == GetComponent<UIButtonTween>().playDirection )
			GetComponent<UIButtonTween>().playDirection = AnimationOrTween.Direction.Reverse;
		else if( GetComponent<UIButtonTween>().playDirection == AnimationOrTween.Direction.Reverse )
		{
			GetComponent<UIButtonTween>().playDirection = AnimationOrTween.Direction.Forward;
			gameObject.SetActive(false);
		}
	}
	
	
	public virtual void OnUpdateInviteFriendCnt()
	{
		EventAwardInfo awardInfo = new EventAwardInfo();
		AwardPanel awardPanel = UIControl.GetUIGameObject(27).GetComponent<AwardPanel>();
		
		// Only an exact match rewards, so counts such as 3 or 12 give nothing here and only
		// refresh the checks below.
		if( 1 == MyInfo.gUserInfo.mInviteFriendCnt )
		{
			awardInfo.mType   = 2;
			awardInfo.mParam01 = 196609;

			awardPanel.SetInfo(awardInfo);
			
			// AwardPanel.SetInfo itself grants an item (and money, below); cash and a companion are
			// granted by RewardManager.Apply, always 1 of them.
			UIControl.OpenPopupPanelNew (EUIPanel.eUIP_AwardPanel);
		}
		else if( 5 == MyInfo.gUserInfo.mInviteFriendCnt )
		{
			awardInfo.mType   = 1;
			awardInfo.mParam01 = 3000;

			awardPanel.SetInfo(awardInfo);
			
			UIControl.OpenPopupPanelNew (EUIPanel.eUIP_AwardPanel);
		}
		else if( 10 == MyInfo.gUserInfo.mInviteFriendCnt )
		{
			awardInfo.mType   = 3;
			awardInfo.mParam01 = 10;

			awardPanel.SetInfo(awardInfo);
			
			UIControl.OpenPopupPanelNew (EUIPanel.eUIP_AwardPanel);
			RewardManager.Apply(awardInfo.mType, awardInfo.mParam01, 1);
		}
		else if( 20 == MyInfo.gUserInfo.mInviteFriendCnt )
		{
			awardInfo.mType   = 3;
			awardInfo.mParam01 = 20;

			awardPanel.SetInfo(awardInfo);
			
			UIControl.OpenPopupPanelNew (EUIPanel.eUIP_AwardPanel);
			RewardManager.Apply(awardInfo.mType, awardInfo.mParam01, 1);
		}
		else if( 30 == MyInfo.gUserInfo.mInviteFriendCnt )
		{
			awardInfo.mType   = 2;
			awardInfo.mParam01 = 65538;

			awardPanel.SetInfo(awardInfo);
			
			UIControl.OpenPopupPanelNew (EUIPanel.eUIP_AwardPanel);
			RewardManager.Apply(awardInfo.mType, awardInfo.mParam01, 1);
		}
		
		UpdateState();
	}//OnUpdateInviteFriendCnt()
	
	
	public virtual void UpdateState ()
	{
		// Thresholds are tested from the highest down. For example, 12 invites fails 30 and 20 and
		// passes 10, giving checkCnt 3, so checkObj[0..2] show. A count below 1 matches none, and
		// checkCnt keeps its previous value.
		if( 30 <= MyInfo.gUserInfo.mInviteFriendCnt )
		{
			checkCnt = 5;
		}
		else if( 20 <= MyInfo.gUserInfo.mInviteFriendCnt )
		{
			checkCnt = 4;
		}
		else if( 10 <= MyInfo.gUserInfo.mInviteFriendCnt )
		{
			checkCnt = 3;
		}
		else if( 5 <= MyInfo.gUserInfo.mInviteFriendCnt )
		{
			checkCnt = 2;
		}
		else if( 1 <= MyInfo.gUserInfo.mInviteFriendCnt )
		{
			checkCnt = 1;
		}
		
		for ( int i=0; i<checkObj.Length; ++i )
		{
			if( i < checkCnt )
			{
				checkObj[i].SetActive(true);
			}
			else
			{
				checkObj[i].SetActive(false);
			}
		}
	}//UpdateState()
}

using UnityEngine;

[System.Serializable]
public class MissionPanelMissionBar : MonoBehaviour
{
	/// <summary>
	/// 미션 ID
	/// 미션 보드를 출력하려면 ID가 필요하다.
	/// 미션 보드를 보여주는 요소 
	/// </summary>
	public	int				localMissionID;
	public	MissionInfo		localMissionInfo;

	/// <summary>
	/// Image 아이콘 이미지 스프라이트 
	/// </summary>
	public	UISprite		iconImgSpr;

	/// <summary>
	/// 타이틀 
	/// </summary>
	public	UILabel			titleLbl;
	/// <summary>
	/// 진행 
	/// </summary>
	public	UILabel			processLbl;

	/// <summary>
	/// 상세 버튼 선택시 
	/// </summary>
	public	MissionPanelDetailBtn	detailBtn;

	/// <summary>
	/// 샹태 이미지
	/// </summary>
	public	UISprite		completedImgSpr;

	/// <summary>
	/// localMissionInfo is created here because the server path of SetInfo fills it in place.
	/// </summary>
	public virtual void Awake()
	{
		localMissionInfo	= new MissionInfo();
		
		detailBtn.gameObject.SetActive(true);
		
	}

	public virtual void SetInfo(int missionID)
	{
		localMissionID  = missionID;

		MissionInfo missionInfo = new MissionInfo();

		// 미션 설명
		if(false == ScriptInfo.gMissionMgr.GetMisssionInfo(missionID, missionInfo))
			return;

		int	curValue				= 0;
		// Each condition type reads its own local counter; an unlisted type shows 0%.
		switch(missionInfo.mCondition.mType)
		{
			case 11:	// (MC_BossSuccessCnt),	// 보스 성공 횟수	
				curValue	= PlayerPrefs.GetInt("mBossSuccessCount");
				break;
			case 2:	// (MC_DistanceMValue),	// 미터값 
				curValue	= PlayerPrefs.GetInt("mDistanceCount");
				break;	
			case 18:	// (MC_PlayItemRunCnt),	//  질주 플레이 횟수 
				curValue	= PlayerPrefs.GetInt("mItemRunsh");
				break;
			case 14:	// 속도감소 아이템 선택 횟수 
				curValue	= PlayerPrefs.GetInt("mItemSlow");
				break;
			case 15:	// 장애물아이템 선택횟수 
				curValue	= PlayerPrefs.GetInt("mItemMeteo");
				break;
			case 16:	// (MC_PlaySelectChCnt),	//  캐릭터 교차변환 선택횟수 
				curValue	= PlayerPrefs.GetInt("mItemChange");
				break;
			case 17:	// (MC_PlaySelectHomingCnt),	//  호밍 선택횟수 
				curValue	= PlayerPrefs.GetInt("mItemRobrn");
				break;
			case 13:	// (MC_GetMoneyCnt),	// 코인획득 금액 
				curValue	= PlayerPrefs.GetInt("mTotalMoney");
				break;
			case 4:	// (MC_PlayCnt),	// 게임 플레이횟수 
				curValue	= PlayerPrefs.GetInt("mTotalPlayCnt");
				break;
			case 19:	// (MC_UseCashCnt),	// 캐쉬 사용량 
				curValue	= PlayerPrefs.GetInt("mUseCash");
				break;
			case 21:	// (MC_GiftEnergyCnt),	// 에너지 보내기 횟수 
				curValue	= PlayerPrefs.GetInt("mAliceNum");
				break;
			case 22:	// (MC_GiftItemCnt),	// 아이템 보내기 횟수 
				curValue	= PlayerPrefs.GetInt("mFriendNum");
				break;
			case 20:	// (MC_MissionCompleteCnt),	// 미션완료 횟수 
				curValue	= PlayerPrefs.GetInt("mCompleted");
				break;
		}

		// 미션의 종류에 따른 변수 
		if (1 == missionInfo.mType)
		{
			iconImgSpr.gameObject.SetActive(true);
			iconImgSpr.spriteName               = "Icon14";
			
			// 한데이값
			detailBtn.nameLbl.text              = "日常任务";
            
			// 상세 버튼들의 이미지를 다르게한다.
			UIImageButton uiBtn                 = (UIImageButton)detailBtn.gameObject.GetComponent(typeof(UIImageButton));
			uiBtn.normalSprite                  = "BtnImg57_Normal";
			uiBtn.hoverSprite                   = "BtnImg57_Normal";
			uiBtn.pressedSprite                 = "BtnImg57_Pressed";
			uiBtn.disabledSprite                = "BtnImg57_Normal";
            detailBtn.backImg.spriteName        = "BtnImg57_Normal";
		}
		else if (2 == missionInfo.mType)
		{
			iconImgSpr.gameObject.SetActive(true);
      		iconImgSpr.spriteName				= "Icon99";
            detailBtn.nameLbl.text              = "成就任务"; // 복수개
		}
		//  업적(회색) 
		else if (3 == missionInfo.mType)
		{
		}

        // This is integer math until the assignment, so 37 of 150 gives 24, not 24.67. A condition
        // value of 0 would throw DivideByZeroException.
        float processValue      = curValue * 100 / missionInfo.mCondition.mValue;
		// Capped at 100, so 300 of 150 shows 100%.
		processValue			= (100 >= processValue) ? processValue : 100;
		// 미션 제목
		titleLbl.text		    = missionInfo.mTitle;
		
		
		// 미션 진행도 
		processLbl.text			= processValue.ToString("#0") + "%";
		
	}
	
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name='info'>
	/// Info.
	/// </param>
	public virtual void SetInfo(ProgressMission progressInfo)
	{
		localMissionID		= progressInfo.mMissionID;

		// 미션 정보 
		ScriptInfo.gMissionMgr.GetMisssionInfo(localMissionID, localMissionInfo);

		// 미션의 종류에 따른 변수 
		if (1 == localMissionInfo.mType)
		{
			iconImgSpr.gameObject.SetActive(true);
			iconImgSpr.spriteName               = "Icon14";
		}
		else if (2 == localMissionInfo.mType)
		{
			iconImgSpr.gameObject.SetActive(true);
			iconImgSpr.spriteName               = "Icon99";
		}
		//  업적(회색) 
		else if (3 == localMissionInfo.mType)
		{
            iconImgSpr.gameObject.SetActive(false);
		}

		// 미션 제목
		titleLbl.text		= localMissionInfo.mTitle;

		detailBtn.btnType	= EMissionBarBtnType.eMBT_Mission;
		detailBtn.nameLbl.text		= "示例";
	
		// 완료 스프라이트는 on/off
		if (EMissionProgressState.eMPS_Completed == progressInfo.mState)
			completedImgSpr.gameObject.SetActive(true);
		else
			completedImgSpr.gameObject.SetActive(false);
	}
	
	public virtual void SetTutorial()
	{
		
		// 완료 스프라이트 off
		completedImgSpr.gameObject.SetActive(false);
		
		iconImgSpr.gameObject.SetActive(true);
		iconImgSpr.spriteName               = "Icon21";
		
		titleLbl.text	= "指导教程";
		
		detailBtn.btnType  					= EMissionBarBtnType.eMBT_Tutorial;
		detailBtn.nameLbl.text       	    = "播放";
	}
	
	public virtual void SetRollBook()
	{
		
		// 완료 스프라이트 off
		completedImgSpr.gameObject.SetActive(false);
		
		iconImgSpr.gameObject.SetActive(false);
		
		titleLbl.text		    = "点名簿";
			
		detailBtn.btnType   	= EMissionBarBtnType.eMBT_RollBook;
		detailBtn.nameLbl.text	= "示例";
		
		
	}
}

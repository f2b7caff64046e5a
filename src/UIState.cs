/*
 * Decides which UI panels are shown for each screen state and moves them in and out through a
 * queue of commands. SetUIState marks every panel that is On for closing, marks the panels the new
 * state needs for opening, and queues each marked panel as a UICmdInfo in gCmdList. Update drains
 * that queue through ProcessUICmd, which changes a panel's record in gUIPanelInfo only when its
 * current state and the command match. The matching open or close helpers then call the panel's
 * PanelInfo hooks and tweens. Popups get increasing depth numbers, and a shared backdrop is moved
 * to the z of the topmost open popup. Panel IDs are indexes from 0 to 36, mapped to the assigned
 * GameObjects by GetPanelIDToPanelObj.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UIState : MonoBehaviour
{
	/// <summary>
	/// Hierarchy paths for a subset of panels, returned by GetPanelIDToPanelString.
	/// </summary>
	[NonSerialized]
	public static string TitlePanelName = "Anchor/NormalWindows/TitlePanel";

	[NonSerialized]
	public static string MenuButtonPanelName = "Anchor/NormalWindows/MenuButtonPanel";

	[NonSerialized]
	public static string RankPanelName = "Anchor/MenuWindows/RankPanel";

	[NonSerialized]
	public static string ItemShopPanelName = "Anchor/MenuWindows/ItemShopPanel";

	[NonSerialized]
	public static string ResultPanelName = "Anchor/MenuWindows/ResultPanel";

	[NonSerialized]
	public static string CashPurchasePanelName = "Anchor/Popup/CashPurchasePanel";

	[NonSerialized]
	public static string MoneyPurchasePanelName = "Anchor/Popup/MoneyPurchasePanel";

	[NonSerialized]
	public static string CoinPurchasePanelName = "Anchor/Popup/CoinPurchasePanel";

	[NonSerialized]
	public static string MyStatePanelName = "Anchor/NormalWindows/MyStatePanel";

	[NonSerialized]
	public static string CharShopPanelName = "Anchor/MenuWindows/CharShopPanel";

	[NonSerialized]
	public static string FriendShopPanelName = "Anchor/MenuWindows/FriendShopPanel";

	/// <summary>
	/// Current screen state. It starts at eUIS_None and changes only through SetUIState.
	/// </summary>
	public EUIState g_UIState;

	/// <summary>
	/// Pending command for each panel, indexed by panel ID and rebuilt on each state change.
	/// </summary>
	public UnityScript.Lang.Array g_UIPanelCmd;

	public bool g_bUIPanelCmd;

	/// <summary>
	/// One record per panel ID holding its state and popup depth; the loops assume 37 entries.
	/// </summary>
	public UIPanelInfo[] gUIPanelInfo;

	/// <summary>
	/// Commands in first-in, first-out order, added by ExecuteUICmd and removed by Update.
	/// </summary>
	public List<UICmdInfo> gCmdList;

	/// <summary>
	/// Backdrop shared by all popups; its z follows the most recently opened popup still shown.
	/// </summary>
	public GameObject popupBackPanelObj;

	/// <summary>
	/// Number of popups now open. popupDepth only grows in this class, so the newest popup always
	/// has the largest depth.
	/// </summary>
	public int popupCnt;

	public int popupDepth;

	/// <summary>
	/// Receives GotoTutorial when state 8 is entered while the tutorial flag is pending.
	/// </summary>
	public GameObject toturial;

	public GameObject TitlePanelObj;

	public GameObject MenuButtonPanelObj;

	public GameObject RankPanelGameObj;

	public GameObject MsgDepoPanelGameObj;

	public GameObject CharShopPanelGameObj;

	public GameObject FriendShopPanelGameObj;

	public GameObject ItemShopPanelGameObj;

	public GameObject RecordPanelGameObj;

	public GameObject ResultPanelGameObj;

	public GameObject MyStatePanelGameObj;

	public GameObject CashPurchasePanelGameObj;

	public GameObject MoneyPurchasePanelGameObj;

	public GameObject CoinPurchasePanelGameObj;

	public GameObject inforMsgPanelGameObj;

	public GameObject logMsgPanelGameObj;

	public GameObject rankUpPanelGameObj;

	public GameObject bestRecordPanelGameObj;

	public GameObject gameLoadingPanelGameObj;

	public GameObject progressPanelGameObj;

	public GameObject CharLevelUpPanelObj;

	public GameObject FriendLevelUpPanelObj;

	public GameObject StipulationPanelObj;

	public GameObject OptionPanelObj;

	public GameObject NoticePanelObj;

	public GameObject eventPanelObj;

	public GameObject cardPanelObj;

	public GameObject awardPanelObj;

	public GameObject levelUpPanelObj;

	public GameObject versusPanelObj;

	public GameObject rollPanelObj;

	public GameObject missionPanelObj;

	public GameObject missionDetailPanelObj;

	public GameObject missionAwardPanelObj;

	public GameObject weekResultPanelObj;

	public GameObject TranDepoPanelGameObject;

	public GameObject TranRankListGameObject;

	public UIState()
	{
		g_UIState = EUIState.eUIS_None;
		// Sized by EUIPanel.eUIP_Cnt, while the loops over it run to 37.
		g_UIPanelCmd = new UnityScript.Lang.Array(EUIPanel.eUIP_Cnt);
		gUIPanelInfo = new UIPanelInfo[37];
		gCmdList = new List<UICmdInfo>();
	}

	public virtual void Awake()
	{
		Init();
	}

	/// <summary>
	/// Resets each panel record and moves each panel back to the start point of its tween.
	/// </summary>
	public virtual void Init()
	{
		for (int i = 0; i < 37; i++)
		{
			gUIPanelInfo[i].Init();
			InitPanel(i);
		}
	}

	/// <summary>
	/// Returns null for ID 0 and for any ID outside 1 to 36; the open, close, fade and init helpers
	/// do nothing for a null object.
	/// </summary>
	public virtual GameObject GetPanelIDToPanelObj(int panelID)
	{
		GameObject gameObject = null;
		switch (panelID)
		{
		case 1:
			return TitlePanelObj;
		case 2:
			return MenuButtonPanelObj;
		case 3:
			return RankPanelGameObj;
		case 4:
			return MsgDepoPanelGameObj;
		case 6:
			return CharShopPanelGameObj;
		case 7:
			return FriendShopPanelGameObj;
		case 5:
			return ItemShopPanelGameObj;
		case 8:
			return RecordPanelGameObj;
		case 9:
			return ResultPanelGameObj;
		case 10:
			return MyStatePanelGameObj;
		case 11:
			return CashPurchasePanelGameObj;
		case 12:
			return MoneyPurchasePanelGameObj;
		case 13:
			return CoinPurchasePanelGameObj;
		case 14:
			return inforMsgPanelGameObj;
		case 15:
			return logMsgPanelGameObj;
		case 16:
			return rankUpPanelGameObj;
		case 17:
			return bestRecordPanelGameObj;
		case 18:
			return gameLoadingPanelGameObj;
		case 19:
			return progressPanelGameObj;
		case 20:
			return CharLevelUpPanelObj;
		case 21:
			return FriendLevelUpPanelObj;
		case 22:
			return StipulationPanelObj;
		case 23:
			return OptionPanelObj;
		case 24:
			return NoticePanelObj;
		case 25:
			return eventPanelObj;
		case 26:
			return cardPanelObj;
		case 27:
			return awardPanelObj;
		case 28:
			return levelUpPanelObj;
		case 29:
			return versusPanelObj;
		case 30:
			return rollPanelObj;
		case 31:
			return missionPanelObj;
		case 32:
			return missionDetailPanelObj;
		case 33:
			return missionAwardPanelObj;
		case 34:
			return weekResultPanelObj;
		case 35:
			return TranDepoPanelGameObject;
		case 36:
			return TranRankListGameObject;
		default:
			return gameObject;
		}
	}

	/// <summary>
	/// Only eleven IDs have a path; all other IDs return null.
	/// </summary>
	public static string GetPanelIDToPanelString(int panelID)
	{
		switch (panelID)
		{
		case 1:
			return TitlePanelName;
		case 2:
			return MenuButtonPanelName;
		case 3:
			return RankPanelName;
		case 5:
			return ItemShopPanelName;
		case 9:
			return ResultPanelName;
		case 11:
			return CashPurchasePanelName;
		case 12:
			return MoneyPurchasePanelName;
		case 13:
			return CoinPurchasePanelName;
		case 10:
			return MyStatePanelName;
		case 6:
			return CharShopPanelName;
		case 7:
			return FriendShopPanelName;
		default:
			return null;
		}
	}

	/// <summary>
	/// States from 2 to 8, together with 10 and 11, open panels 2 and 10 plus one panel of their
	/// own: 2→3, 3→4, 4→5, 5→6, 6→7, 7→8, 8→9, 10→35 and 11→36. State 1 opens only panel 1, state 9
	/// opens only panel 18, and other states open nothing.
	/// </summary>
	public virtual void FadeInUI(int state)
	{
		switch (state)
		{
		case 1:
			g_UIPanelCmd[1] = EUIPanelCmd.eUIPC_Open;
			break;
		case 2:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[3] = EUIPanelCmd.eUIPC_Open;
			break;
		case 3:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[4] = EUIPanelCmd.eUIPC_Open;
			break;
		case 5:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[6] = EUIPanelCmd.eUIPC_Open;
			break;
		case 6:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[7] = EUIPanelCmd.eUIPC_Open;
			break;
		case 4:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[5] = EUIPanelCmd.eUIPC_Open;
			break;
		case 7:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[8] = EUIPanelCmd.eUIPC_Open;
			break;
		case 8:
			// Runs only while PlayerPrefs "NeedTeach" is 1. It grants 500 money and 10 cash,
			// starts the tutorial and sets the flag to 2, so this happens once.
			if (toturial != null && PlayerPrefs.GetInt("NeedTeach") == 1)
			{
				MyInfo.gUserInfo.AddMoney(500);
				MyInfo.gUserInfo.AddCash(10);
				toturial.SendMessage("GotoTutorial", 0);
				PlayerPrefs.SetInt("NeedTeach", 2);
			}
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[9] = EUIPanelCmd.eUIPC_Open;
			break;
		case 9:
			g_UIPanelCmd[18] = EUIPanelCmd.eUIPC_Open;
			break;
		case 10:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[35] = EUIPanelCmd.eUIPC_Open;
			break;
		case 11:
			g_UIPanelCmd[2] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[10] = EUIPanelCmd.eUIPC_Open;
			g_UIPanelCmd[36] = EUIPanelCmd.eUIPC_Open;
			break;
		}
	}

	/// <summary>
	/// The state argument is ignored. Every panel whose record is On is marked for Close; Popup and
	/// Progress panels are left alone.
	/// </summary>
	public virtual void FadeOutUI(int state)
	{
		for (int i = 0; i < 37; i++)
		{
			if (gUIPanelInfo[i].mState.Equals(EUIPanelState.eUIPS_On))
			{
				g_UIPanelCmd[i] = EUIPanelCmd.eUIPC_Close;
			}
		}
	}

	/// <summary>
	/// Sends OnFadeIn, for which no receiver is required, then plays the panel's UIButtonTween with
	/// Play(true) if it has one.
	/// </summary>
	public virtual void FadeInPanel(EUIPanel panelID)
	{
		GameObject gameObject = null;
		gameObject = GetPanelIDToPanelObj((int)panelID);
		if (!(gameObject == null))
		{
			gameObject.SendMessage("OnFadeIn", SendMessageOptions.DontRequireReceiver);
			UIButtonTween uIButtonTween = (UIButtonTween)gameObject.GetComponent(typeof(UIButtonTween));
			if (!(uIButtonTween == null))
			{
				uIButtonTween.Play(true);
			}
		}
	}

	/// <summary>
	/// Sends OnFadeOut and then calls Play(true) on the same UIButtonTween.
	/// </summary>
	public virtual void FadeOutPanel(EUIPanel panelID)
	{
		GameObject gameObject = null;
		gameObject = GetPanelIDToPanelObj((int)panelID);
		if (!(gameObject == null))
		{
			gameObject.SendMessage("OnFadeOut", SendMessageOptions.DontRequireReceiver);
			UIButtonTween uIButtonTween = (UIButtonTween)gameObject.GetComponent(typeof(UIButtonTween));
			if (!(uIButtonTween == null))
			{
				uIButtonTween.Play(true);
			}
		}
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Returns true on every path. Off plus Open gives On, On plus Close gives Off, Off plus
	/// OpenPopup gives Popup, and Popup plus ClosePopup gives Off. InitPanel gives Off from any
	/// state, and ProgressOn or ProgressOff switches the object on or off. Any other pairing is
	/// ignored, for example Open on a panel that is already On.
	/// </summary>
	public virtual bool ProcessUICmd(UICmdInfo cmdInfo)
	{
		EUIPanel mTargetPanelID = cmdInfo.mTargetPanelID;
		EUIPanelCmd mCmd = cmdInfo.mCmd;
		GameObject gameObject = null;
		if (gUIPanelInfo[(int)mTargetPanelID].mState.Equals(EUIPanelState.eUIPS_Off) && mCmd.Equals(EUIPanelCmd.eUIPC_Open))
		{
			OpenPanel((int)mTargetPanelID);
			gUIPanelInfo[(int)mTargetPanelID].mState = EUIPanelState.eUIPS_On;
		}
		else if (gUIPanelInfo[(int)mTargetPanelID].mState.Equals(EUIPanelState.eUIPS_On) && mCmd.Equals(EUIPanelCmd.eUIPC_Close))
		{
			ClosePanel((int)mTargetPanelID);
			gUIPanelInfo[(int)mTargetPanelID].mState = EUIPanelState.eUIPS_Off;
		}
		else
		{
			if (gUIPanelInfo[(int)mTargetPanelID].mState.Equals(EUIPanelState.eUIPS_Off) && mCmd.Equals(EUIPanelCmd.eUIPC_OpenPopup))
			{
				OpenPopupPanel((int)mTargetPanelID);
				gUIPanelInfo[(int)mTargetPanelID].mState = EUIPanelState.eUIPS_Popup;
				// Opening two popups in a row gives them depths 1 and 2.
				popupDepth++;
				gUIPanelInfo[(int)mTargetPanelID].mDepth = popupDepth;
				popupCnt++;
				gameObject = GetPanelIDToPanelObj((int)mTargetPanelID);
				// Moves the backdrop to the new popup's z so that it sits at that popup's layer.
				Vector3 backPosition = popupBackPanelObj.transform.localPosition;
				backPosition.z = gameObject.transform.localPosition.z;
				popupBackPanelObj.transform.localPosition = backPosition;
				return true;
			}
			if (gUIPanelInfo[(int)mTargetPanelID].mState.Equals(EUIPanelState.eUIPS_Popup) && mCmd.Equals(EUIPanelCmd.eUIPC_ClosePopup))
			{
				ClosePopupPanel((int)mTargetPanelID);
				gUIPanelInfo[(int)mTargetPanelID].mState = EUIPanelState.eUIPS_Off;
				gUIPanelInfo[(int)mTargetPanelID].mDepth = 0;
				popupCnt--;
				if (popupCnt == 0)
				{
					// With no popup left open, the backdrop goes back to z 250.
					int num4 = 250;
					Vector3 backPosition = popupBackPanelObj.transform.localPosition;
					backPosition.z = num4;
					popupBackPanelObj.transform.localPosition = backPosition;
				}
				else
				{
					// Finds the open popup with the largest non-zero depth. For example, with
					// popups at depths 1 and 3 open, closing the one at depth 3 moves the backdrop
					// to the z of the one at depth 1.
					int num = 0;
					int num5 = 0;
					for (int i = 0; i < 37; i++)
					{
						if (gUIPanelInfo[i].mDepth != 0 && num5 < gUIPanelInfo[i].mDepth)
						{
							num = i;
							num5 = gUIPanelInfo[i].mDepth;
						}
					}
					if (num5 != 0)
					{
						gameObject = GetPanelIDToPanelObj(num);
						Vector3 backPosition = popupBackPanelObj.transform.localPosition;
						backPosition.z = gameObject.transform.localPosition.z;
						popupBackPanelObj.transform.localPosition = backPosition;
					}
				}
				return true;
			}
			// Applies whatever the panel's current state is.
			if (mCmd.Equals(EUIPanelCmd.eUIPC_InitPanel))
			{
				InitPanel((int)mTargetPanelID);
				gUIPanelInfo[(int)mTargetPanelID].mState = EUIPanelState.eUIPS_Off;
				return true;
			}
			if (mCmd.Equals(EUIPanelCmd.eUIPC_ProgressOn))
			{
				gameObject = GetPanelIDToPanelObj((int)mTargetPanelID);
				gameObject.SetActive(true);
				gUIPanelInfo[(int)mTargetPanelID].mState = EUIPanelState.eUIPS_Progress;
				return true;
			}
			if (mCmd.Equals(EUIPanelCmd.eUIPC_ProgressOff))
			{
				gameObject = GetPanelIDToPanelObj((int)mTargetPanelID);
				gameObject.SetActive(false);
				gUIPanelInfo[(int)mTargetPanelID].mState = EUIPanelState.eUIPS_Progress;
				return true;
			}
		}
		return true;
	}

	public virtual void OpenPanel(int panelID)
	{
		GameObject gameObject = GetPanelIDToPanelObj(panelID);
		if (!(null == gameObject))
		{
			PanelInfo panelInfo = null;
			panelInfo = (PanelInfo)gameObject.GetComponent(typeof(PanelInfo));
			if (null != panelInfo)
			{
				panelInfo.OnOpenPanel();
			}
			FadeInPanel((EUIPanel)panelID);
		}
	}

	public virtual void ClosePanel(int panelID)
	{
		GameObject gameObject = GetPanelIDToPanelObj(panelID);
		if (!(null == gameObject))
		{
			PanelInfo panelInfo = (PanelInfo)gameObject.GetComponent(typeof(PanelInfo));
			if (null != panelInfo)
			{
				panelInfo.OnClosePanel();
			}
			FadeOutPanel((EUIPanel)panelID);
		}
	}

	public virtual void OpenPopupPanel(int panelID)
	{
		GameObject gameObject = GetPanelIDToPanelObj(panelID);
		if (!(null == gameObject))
		{
			PanelInfo panelInfo = (PanelInfo)gameObject.GetComponent(typeof(PanelInfo));
			if (null != panelInfo)
			{
				panelInfo.OnOpenPopupPanel();
			}
			FadeInPanel((EUIPanel)panelID);
		}
	}

	/// <summary>
	/// Instead of fading out, the popup is snapped back to its tween start by InitPanel and then
	/// receives OnAnimationEnd.
	/// </summary>
	public virtual void ClosePopupPanel(int panelID)
	{
		GameObject gameObject = GetPanelIDToPanelObj(panelID);
		if (!(null == gameObject))
		{
			PanelInfo panelInfo = (PanelInfo)gameObject.GetComponent(typeof(PanelInfo));
			if (null != panelInfo)
			{
				panelInfo.OnClosePopupPanel();
			}
			InitPanel(panelID);
			gameObject.SendMessage("OnAnimationEnd", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Handles every queued command within one frame, in the order they were queued. While
	/// gbGameQuit is true, nothing is handled and the commands stay queued.
	/// </summary>
	public virtual void Update()
	{
		while (!MyInfo.gbGameQuit && 0 < gCmdList.Count)
		{
			ProcessUICmd(gCmdList[0]);
			gCmdList.RemoveAt(0);
		}
	}

	/// <summary>
	/// Snaps the panel to its TweenPosition's from point one axis at a time, then sends
	/// OnInitPanel.
	/// </summary>
	public virtual void InitPanel(int panelID)
	{
		GameObject gameObject = null;
		TweenPosition tweenPosition = null;
		gameObject = GetPanelIDToPanelObj(panelID);
		if (!(null == gameObject))
		{
			tweenPosition = (TweenPosition)gameObject.GetComponent(typeof(TweenPosition));
			if (null != tweenPosition)
			{
				Vector3 localPosition = gameObject.transform.localPosition;
				localPosition.x = tweenPosition.from.x;
				gameObject.transform.localPosition = localPosition;
				localPosition = gameObject.transform.localPosition;
				localPosition.y = tweenPosition.from.y;
				gameObject.transform.localPosition = localPosition;
				localPosition = gameObject.transform.localPosition;
				localPosition.z = tweenPosition.from.z;
				gameObject.transform.localPosition = localPosition;
			}
			gameObject.SendMessage("OnInitPanel", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Setting the current state again does nothing. Open marks from FadeInUI overwrite the Close
	/// marks from FadeOutUI. For example, going from state 2 to state 3 marks panels 2 and 10 for
	/// Close and then for Open, and because they are already On the Open is ignored, so they stay
	/// shown. Panel 3 is closed and panel 4 is opened.
	/// </summary>
	public virtual void SetUIState(EUIState state)
	{
		if (state != g_UIState)
		{
			for (int i = 0; i < 37; i++)
			{
				g_UIPanelCmd[i] = EUIPanelCmd.eUIPC_None;
			}
			g_bUIPanelCmd = true;
			FadeOutUI((int)g_UIState);
			g_UIState = state;
			FadeInUI((int)g_UIState);
			for (int i = 0; i < 37; i++)
			{
				if (!g_UIPanelCmd[i].Equals(EUIPanelCmd.eUIPC_None))
				{
					ExecuteUICmd((EUIPanel)i, (EUIPanelCmd)g_UIPanelCmd[i]);
				}
			}
		}
	}

	/// <summary>
	/// The command only joins the queue; it runs on the next Update.
	/// </summary>
	public virtual void ExecuteUICmd(EUIPanel panelID, EUIPanelCmd cmd)
	{
		UICmdInfo uICmdInfo = default(UICmdInfo);
		uICmdInfo.mTargetPanelID = panelID;
		uICmdInfo.mCmd = cmd;
		gCmdList.Add(uICmdInfo);
	}

	public virtual void Main()
	{
	}
}

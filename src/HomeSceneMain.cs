/*
 * Drives the home scene's login sequence as a state machine held in static fields, so the state
 * survives scene reloads. Each frame, Update either switches state through EndLoginState and
 * StartLoginState or runs UpdateLoginState for the current state. A start handler either advances
 * at once with SetNextLoginState or sends a request and leaves the advance to whatever handles the
 * reply. Once login completes, each frame polls the reward, game-result and mission managers for
 * one popup.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class HomeSceneMain : MonoBehaviour
{
	public virtual void Awake ()
	{
		// Only an uninitialized game restarts the sequence at loading game info; otherwise the
		// carried-over static state is kept.
		if (false == MyInfo.gbInitGame)
		{
			SetNextLoginState(ELoginState.eLS_LoadGameInfo);
		}
		
		initializeMsgPanel.gameObject.SetActive(false);
	}

	public virtual void SetMusic (bool enabel)
	{
		MyInfo.gGameOptionInfo.mBackMusic = enabel;
		MyInfo.gGameOptionInfo.mEffectSound = enabel;
	}

	public virtual void Start ()
	{
		packetProcess = MyInfo.gPacketProcess;
		Debug.Log(packetProcess);
		
		ShopInfo.SetDiscount();
		
		GameObject homeScript = GameObject.Find("Talkingdata");
		
		if (homeScript != null)
		{
			homeScript.SendMessage("Music", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnGUI ()
	{
	}

	public virtual void Update ()
	{
		// A state change takes one frame, and the new state's per-frame work starts on the frame
		// after.
		if (loginState != nextLoginState)
		{
			EndLoginState(loginState);
			loginState = nextLoginState;
			StartLoginState(loginState);
		}
		else
		{
			UpdateLoginState(loginState);
		}
	}

	public virtual void StartLoginState (ELoginState state)
	{
		switch (state)
		{
			case ELoginState.eLS_LoadGameInfo:
			{
				ShopInfo.InitShopInfo();
				
				ScriptInfo.Init();
				
				uiBackImg.SetActiveRecursively(false);
				
				SetNextLoginState();
			}
			break;
			
			case ELoginState.eLS_InitMyInfo:
			{
				MyInfo.Init();
				
				// The advance is requested before SetWithoutNetwork, so offline profile setup
				// still runs in this same start call.
				SetNextLoginState();
				
				if (false == MyInfo.gUseNetwork)
				{
					SetWithoutNetwork();
				}
			}
			break;
			
			case ELoginState.eLS_GetGateInfo:
			{
				// Only sends the request; nothing here advances, so the sequence waits for the
				// reply path.
				MyInfo.gPlatformBridge.ReqGetGateInfo();
			}
			break;

			case ELoginState.eLS_LoadPlatformUserInfo:
			{
				if (MyInfo.gUseKakao)
				{
					MyInfo.gPlatformBridge.ReqGetKakaoUserInfo();
					titlePanel.SetLoginBtnActive(false);
				}
				else
				{
					SetNextLoginState();
				}
			}
			break;
			
			case ELoginState.eLS_LoadPlatformFriendInfo:
			{
				if (MyInfo.gUseKakao)
				{
					MyInfo.gPlatformBridge.ReqGetKakaoFriendList(null);
				}
				else
				{
					// Without the platform, one fixed friend entry is added and the sequence moves
					// on at once.
					KakaoFriendInfo kakaoFriend = new KakaoFriendInfo();
					
					kakaoFriend.user_id = 88276803580074304;
					kakaoFriend.nickname = "kakaotest";
					kakaoFriend.profile_image_url = "http://profiles.example/user1.png";
					kakaoFriend.friend_nickname = "a";
					kakaoFriend.message_blocked = false;
					
					MyInfo.gKakaoAppFriendList.Add(kakaoFriend);
					
					SetNextLoginState();
				}
			}
			break;
			
			case ELoginState.eLS_LoginPlatform:
			{
				// With the platform, this state does not advance on its own; without it, the
				// sequence jumps straight to the game-server login.
				if (MyInfo.gUseKakao)
				{
					if (MyInfo.gbShowStipulation)
					{
						UIControl.OpenPopupPanel(EUIPanel.eUIP_StipulationPanel);
					}
					
					initializeMsgPanel.gameObject.SetActiveRecursively(false);
					titlePanel.SetLoginBtnActive(false);
				}
				else
				{
					SetNextLoginState(ELoginState.eLS_LoginGameServer);
				}
			}
			break;
			
			case ELoginState.eLS_Stipulation:
			{
				SetNextLoginState();
			}
			break;
			
			case ELoginState.eLS_TouchWait:
			{
				if (false == MyInfo.gUseKakao)
				{
					if (MyInfo.gbShowStipulation)
					{
					}
				}
			}
			break;
			
			case ELoginState.eLS_LoginGameServer:
			{
				if (MyInfo.gUseNetwork)
				{
					titlePanel.LoginGameServer();
				}
				else
				{
					// Offline, the user-info and item-list receive handlers run directly, and the
					// sequence jumps to the first menu past any states between.
					titlePanel.SetLoginBtnActive(false);
					packetProcess.recv_CS_R_USERINFO();
					packetProcess.recv_CS_R_ITEMLIST();
					
					SetNextLoginState(ELoginState.eLS_MoveFirstMenu);
				}
			}
			break;
			
			case ELoginState.eLS_LoadScriptFromDB:
			{
				// Both script requests go out together, and the advance is left to the reply
				// handling.
				packetProcess.send_CS_R_GET_SCRIPTINFO(1);
				packetProcess.send_CS_R_GET_SCRIPTINFO(2);
			}
			break;
			
			case ELoginState.eLS_LoadUserInfo:
			{
				packetProcess.send_CS_R_USERINFO();
			}
			break;
			
			case ELoginState.eLS_LoadItemInfo:
			{
				packetProcess.send_CS_R_ITEMLIST();
			}
			break;
			
			case ELoginState.eLS_LoadMsgLog:
			{
				packetProcess.send_CS_R_GET_INVITE_MESSAGE_LOG();
			}
			break;
			
			case ELoginState.eLS_LoadMission:
			{
				// The mission request is sent and the state advances without waiting for its
				// reply.
				packetProcess.send_CS_R_GET_MISSIONLIST();
				
				SetNextLoginState();
			}
			break;
			
			case ELoginState.eLS_MoveFirstMenu:
			{
				UIControl.OpenUIScene(EUIState.eUIS_Rank);
				
				SetNextLoginState();
			}
			break;
			
			case ELoginState.eLS_RollBook:
			{
				OneLS_RollBook();
				
				SetNextLoginState();
			}
			break;
			
			case ELoginState.eLS_Completed:
			{
				ScriptInfo.gMissionMgr.CheckProgressMission();
				ScriptInfo.gMissionMgr.Syncronization();
				BonusManager.UpdateBonusInfo();
				MyInfo.gbFirstLogin = false;
				
				initializeMsgPanel.gameObject.SetActiveRecursively(false);
				titlePanel.SetLoginBtnActive(false);
				uiBackImg.SetActiveRecursively(true);
				
				MyInfo.gGameMode = eGameMode.eGM_Normal;
				
				// The popup-init message goes to the title image only when no DailyGiftPanel
				// object exists in the scene.
				if (null == GameObject.Find("DailyGiftPanel") as GameObject)
				{
					Debug.Log(GameObject.Find("TitlePanel/UpPanel/TitleImg"));
					GameObject.Find("TitlePanel/UpPanel/TitleImg").SendMessage("InitPopupPanel", new Func<object, object, bool>(object.ReferenceEquals));
				}
				
				if (false == MyInfo.gUserInfo.mWeekReward)
				{
					MyInfo.gPacketProcess.send_CS_R_GET_WEEKRECORD();
				}
			}
			break;
		}
	}

	public virtual void OnYes ()
	{
		MyInfo.gGameMode = eGameMode.eGM_Tutorial;
		Application.LoadLevel("Tutorial");
	}

	public virtual void EndLoginState (ELoginState state)
	{
	}

	public virtual void UpdateLoginState (ELoginState state)
	{
		// Completed is the only state with per-frame work.
		if (ELoginState.eLS_Completed.Equals(state))
		{
			ShowPopupPanel();
		}
	}

	/// <summary>
	/// Tries each popup source in turn and stops at the first that acts, so at most one opens per
	/// frame; gbPopupLock suspends all of them.
	/// </summary>
	public static void ShowPopupPanel ()
	{
		if (MyInfo.gbPopupLock)
		{
			return;
		}
		
		if (RewardManager.Update())
		{
			return;
		}
		
		if (GameResultManager.Update())
		{
			return;
		}
		
		if (ScriptInfo.gMissionMgr.Update())
		{
		}
	}

	[NonSerialized]
	public static ELoginState loginState = ELoginState.eLS_None;

	[NonSerialized]
	public static ELoginState nextLoginState = ELoginState.eLS_None;

	public static void SetNextLoginState ()
	{
		// Steps to the next enum value while the ordinal is below 17; from 17 on, this form leaves
		// nextLoginState unchanged.
		if ((int)loginState < 17)
		{
			nextLoginState = loginState + 1;
		}
	}

	public static void SetNextLoginState (ELoginState state)
	{
		nextLoginState = state;
	}

	public static bool DoUpdate ()
	{
		// Same test as IsLoginCompleted.
		return ELoginState.eLS_Completed.Equals(loginState);
	}

	public static bool IsLoginCompleted ()
	{
		return ELoginState.eLS_Completed.Equals(loginState);
	}

	public static bool IseLS_TouchWait ()
	{
		return ELoginState.eLS_TouchWait.Equals(loginState);
	}

	public virtual void SetWithoutNetwork ()
	{
		// The flag makes offline user setup run once, until RestartScene clears it.
		if (MyInfo.gbInitWithoutNetwork)
		{
			return;
		}
		
		MyInfo.gbInitWithoutNetwork = true;
		
		MyInfo.gUserInfo.Init();
	}

	public static void RestartScene ()
	{
		// Clears the init flags so the reloaded scene runs the login sequence again, and
		// re-enables the stipulation panel for the next platform login.
		MyInfo.gbInitGame = false;
		
		if (false == MyInfo.gUseNetwork)
		{
			MyInfo.gbInitWithoutNetwork = false;
		}
		
		MyInfo.gbFirstLogin = true;
		
		SetNextLoginState(ELoginState.eLS_InitMyInfo);
		
		UIControl.StartUIState = EUIState.eUIS_Title;
		
		MyInfo.gNetworkProxy.Disconnect();
		
		MyInfo.gbShowStipulation = true;
		
		Application.LoadLevel("HomeScene");
	}

	public static void OneLS_RollBook ()
	{
		// Offline play never shows the attendance panel.
		if (false == MyInfo.gUseNetwork)
		{
			return;
		}
		
		System.DateTime now = System.DateTime.UtcNow.ToLocalTime();
		
		// Opens the attendance panel when the stored stamp falls on an earlier calendar day,
		// compared by year, then month, then day, or when no attendance has been counted. The time
		// of day is ignored.
		if 
		(
			(MyInfo.gUserInfo.mAttendanceDateTime.Year < now.Year)
			|| ((MyInfo.gUserInfo.mAttendanceDateTime.Year == now.Year)
				&& ((MyInfo.gUserInfo.mAttendanceDateTime.Month < now.Month)
					|| ((MyInfo.gUserInfo.mAttendanceDateTime.Month == now.Month)
						&& (MyInfo.gUserInfo.mAttendanceDateTime.Day < now.Day))))
			|| (0 == MyInfo.gUserInfo.mAttendanceCnt)
		)
		{
			UIControl.OpenPopupPanel(EUIPanel.eUIP_RollBookPanel);
		}
		
		Debug.Log(MyInfo.gUserInfo.mAttendanceDateTime);
		Debug.Log(System.DateTime.UtcNow.ToLocalTime());
	}

	public TitlePanel titlePanel;

	public InitializeMsgPanel initializeMsgPanel;

	public GameObject uiBackImg;

	public GameObject m_packetProcessObj;

	[HideInInspector]
	public PacketProcess packetProcess;

	public LocalTime localUpdateTime;
}

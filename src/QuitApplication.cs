/*
 * On Android, a back-key press opens a yes/no confirmation popup whose Yes handler sets
 * MyInfo.gbGameQuit and quits the app.
 */
using UnityEngine;

[System.Serializable]
public class QuitApplication : MonoBehaviour
{
	[HideInInspector]
	public bool	isTutorial = false;

	public virtual void SetIsTutorial(bool istutorial)
	{
		isTutorial = istutorial;
	}
	public virtual void FixedUpdate()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// The key is ignored during the tutorial, when UIControl.DoSkip(14) is false, or
				// during platform login.
				if (isTutorial)
					return;

				if (false == UIControl.DoSkip(14))
					return;

				if (HomeSceneMain.loginState != ELoginState.eLS_LoginPlatform)
					UIControl.OpenPopupPanel(EUIPanel.eUIP_InforMsg, "确认退出吗?", EPopupDlgBtnType.ePBT_YesNo, OnYes, OnNo);
			}
		}
	}

	public virtual void OnYes()
	{
		MyInfo.gbGameQuit = true;

		Application.Quit();
	}

	public virtual void OnNo()
	{
	}
}

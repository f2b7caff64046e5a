/*
 * Starts a guest game: it sets guest mode, turns on result saving and loads the PlayStage scene.
 */
using UnityEngine;

[System.Serializable]
public class GuestLoginBtn : MonoBehaviour
{
	public virtual void  OnClick (  )  {
		MyInfo.gGameMode = eGameMode.eGM_GuestLogin;
		MyInfo.gbSaveGameResult = true;
		Application.LoadLevel("PlayStage");
	}
}

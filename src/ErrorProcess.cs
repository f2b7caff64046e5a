/*
 * Turns a server error code into user feedback: a log line, an info popup, or quitting the game.
 * Codes not in the switch are ignored.
 */
using UnityEngine;

[System.Serializable]
public class ErrorProcess : MonoBehaviour
{
    public static void OnPacketError(int packetID, int nError)
    {
        switch ((ERROR_CODE)nError)
        {
            case ERROR_CODE.GAME_COIN_UNDER:	                SystemLog.AddLog( "小皮鞋数量不足." );			break;

            // The popup's OK callback is OnYes, so confirming the dialog quits the game.
            case ERROR_CODE.PLAYER_LOGIN_ANOTHER_USER_EXIST:
                {
                    UIControl.OpenPopupPanel( EUIPanel.eUIP_InforMsg, "账号重复登陆，游戏退出.", EPopupDlgBtnType.ePBT_Ok, OnYes, PopupDlg.OnDefaultOk);  
                }
                break;

            case ERROR_CODE.LOGIN_REGISTER:					UIControl.OpenPopupPanel( EUIPanel.eUIP_InforMsg, "账号登录失败.", EPopupDlgBtnType.ePBT_Ok, PopupDlg.OnDefaultOk, PopupDlg.OnDefaultOk); 	break;

		    case ERROR_CODE.PARAM_LACK_OF_CASH:	            
                UIControl.OpenPopupPanel( EUIPanel.eUIP_InforMsg, "宝石数量不足.", EPopupDlgBtnType.ePBT_Ok, PopupDlg.OnDefaultOk, PopupDlg.OnDefaultOk); 	
                break;
            case ERROR_CODE.PARAM_LACK_OF_MONEY:	            
                UIControl.OpenPopupPanel( EUIPanel.eUIP_InforMsg, "金币数量不足.", EPopupDlgBtnType.ePBT_Ok, PopupDlg.OnDefaultOk, PopupDlg.OnDefaultOk); 	
                break;
            // This code quits immediately, with no popup shown.
            case ERROR_CODE.PLAYER_LOGIN_INFO:	                OnYes();						break;
        }
    }

    /// <summary>
    /// Sets MyInfo.gbGameQuit before calling Application.Quit, so other code can check that the
    /// quit was requested.
    /// </summary>
    public static void OnYes()
    {
        MyInfo.gbGameQuit = true;
        Application.Quit();
    }
}

/*
 * Holds twelve HUD message images and shows one per call by activating its GameObject. Nothing
 * here hides them again, so each image must be switched off elsewhere, for example by a component
 * on it that deactivates its own object. Activating an object that is already active does not run
 * OnEnable again. A repeat call while a message is still showing therefore restarts nothing that
 * resets in OnEnable.
 */
using System;

[Serializable]
public class HUDMsgPanel : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject startMsgImgObj;

	public UnityEngine.GameObject bonusTimeMsgImgObj;

	public UnityEngine.GameObject endMsgImgObj;

	public UnityEngine.GameObject bossMsgImgObj;

	public UnityEngine.GameObject enemyDownMsgImgObj;

	public UnityEngine.GameObject failMsgImgObj;

	public UnityEngine.GameObject getMoneyMsgImgObj;

	public UnityEngine.GameObject goldBoxMsgImgObj;

	public UnityEngine.GameObject successMsgImgObj;

	public UnityEngine.GameObject warningMsgImgObj;

	public UnityEngine.GameObject bossTimeMsgImgObj;

	public UnityEngine.GameObject speedupMsgImgObj;

	public virtual void FireGameStartMsg()
	{
		startMsgImgObj.SetActive(true);
	}

	public virtual void FireBonusTimeMsg()
	{
		bonusTimeMsgImgObj.SetActive(true);
	}

	public virtual void FireGameEndMsg()
	{
		endMsgImgObj.SetActive(true);
	}

	public virtual void FireBossMsg()
	{
		bossMsgImgObj.SetActive(true);
	}

	public virtual void FireEnemyDownMsg()
	{
		enemyDownMsgImgObj.SetActive(true);
	}

	public virtual void FireFailMsg()
	{
		failMsgImgObj.SetActive(true);
	}

	public virtual void FireGetMoneyMsg()
	{
		getMoneyMsgImgObj.SetActive(true);
	}

	public virtual void FireGoldboxMsg()
	{
		goldBoxMsgImgObj.SetActive(true);
	}

	public virtual void FireSuccessMsg()
	{
		successMsgImgObj.SetActive(true);
	}

	public virtual void FireWarningMsg()
	{
		warningMsgImgObj.SetActive(true);
	}

	public virtual void FireBossTimeMsg()
	{
		bossTimeMsgImgObj.SetActive(true);
	}

	public virtual void FireSpeedUpMsg()
	{
		speedupMsgImgObj.SetActive(true);
	}

	public virtual void Main()
	{
	}
}

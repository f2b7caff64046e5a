/*
 * Shows a panel that cycles queued system log messages from SystemLog.g_MsgList, or a random game
 * tip when the queue has been empty for over ten seconds. Update runs a small state machine:
 * bDisplayStarted says whether a message is up, and bAnimation blocks all changes from the moment
 * UIButtonTween plays until OnAnimationEnd clears it. The static IsTeaching flag, set by
 * SetTeaching and cleared by SetNormal, pauses the cycle for every instance at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LogMsgPanel : MonoBehaviour
{
	public GameObject	targetObj;
	public GameObject	downBackImg;

	[HideInInspector]
	public float	InitLifeTime;
	[HideInInspector]
	public float	curLifeTime;
	[HideInInspector]
	public bool		bDisplayStarted;
	[HideInInspector]
	public UILabel	msgLbl;
	[HideInInspector]
	public SystemLogInfo	logInfo;
	[HideInInspector]
	public bool		bAnimation;
	[HideInInspector]
	public float	gameTipTime;

	[System.NonSerialized]
	public static bool	IsTeaching = false;

	public virtual void SetTeaching()
	{
		IsTeaching = true;

		// If a message is up, the tween plays and the panel is marked hidden, so teaching mode
		// starts with no message showing.
		if(this.bDisplayStarted == true)
		{
			(this.GetComponent(typeof(UIButtonTween)) as UIButtonTween).Play(true);
			this.bDisplayStarted = false;
			this.bAnimation = true;
		}
	}
	public virtual void SetNormal(){ 
		IsTeaching = false;
	}

	public virtual void Awake()
	{
		this.InitLifeTime		= 2.0f;
		this.gameTipTime		= Time.time;
	}

	public virtual IEnumerator Start()
	{
		this.msgLbl = (this.GetComponentInChildren(typeof(UILabel)) as UILabel);
		yield return new WaitForSeconds(0.01f);
		// Zero x and y scale keeps the panel invisible until the tween first plays.
		this.gameObject.transform.localScale = new Vector3(0, 0, 1);
	}

	public virtual void Update()
	{
		if (HomeSceneMain.DoUpdate() == false)
			return;

		if (EUIState.eUIS_Title.Equals(UIControl.GetUIState()))
			return;

		if(false == bAnimation)
		{
			if (IsTeaching == false)
			{
				if (this.bDisplayStarted)
				{
					// While a message is up, any queued message replaces it on the next frame and
					// restarts the two-second life, so only the last of a burst stays for the full
					// InitLifeTime.
					curLifeTime -= Time.deltaTime;

					if (0 < SystemLog.g_MsgList.Count)
					{
						DisplayLogMsg();
					}
					else if (curLifeTime < 0.0f)
					{
						(this.GetComponent(typeof(UIButtonTween)) as UIButtonTween).Play(true);
						this.bDisplayStarted	= false;
						this.bAnimation			= true;
					}
				}
				else
				{
					// Nothing new is shown in the eUIS_MsgDepo state or while UIControl.DoSkip(33)
					// returns false.
					if(true != EUIState.eUIS_MsgDepo.Equals(UIControl.GetUIState()))
					{
						if (UIControl.DoSkip(33))
						{
							if (0 < SystemLog.g_MsgList.Count)
							{
								this.bDisplayStarted = true;
								DisplayLogMsg();

								(this.GetComponent(typeof(UIButtonTween)) as UIButtonTween).Play(true);
								this.bAnimation			= true;
							}
							else if(10.0f < Time.time - this.gameTipTime)
							{
								// gameTipTime starts at Awake, so with Awake at 3s the first tip
								// can appear only after 13s, then at most once per ten seconds.
								this.bDisplayStarted = true;
								this.gameTipTime	 = Time.time;
								DisplayGameTipMsg();

								(this.GetComponent(typeof(UIButtonTween)) as UIButtonTween).Play(true);
								this.bAnimation			= true;
							}
						}
					}
				}
			}
		}
	}

	public virtual void DisplayLogMsg()
	{
		// Callers check the queue first; this pops the oldest entry at index 0.
		this.logInfo			= SystemLog.g_MsgList[0];
		SystemLog.g_MsgList.RemoveAt(0);
		this.curLifeTime		= this.InitLifeTime;
		this.msgLbl.text		= this.logInfo.mMsg;
	}

	public virtual void DisplayGameTipMsg()
	{
		// Integer Random.Range excludes its upper bound, so the index is 0 to Count-1; gGameTip
		// must hold at least one tip.
		int		ran = Random.Range(0, ShopInfo.gGameTip.Count);
		this.curLifeTime		= this.InitLifeTime;
		this.msgLbl.text		= ShopInfo.gGameTip[ran];
	}

	public virtual void ResetTargetObj()
	{
		Vector3	tempVec;

		if(null != this.targetObj)
		{
			tempVec							= this.targetObj.transform.localPosition;
			tempVec.y						= -85;
			this.targetObj.transform.localPosition			= tempVec;
		}
	}

	public virtual void MoveTargetObj(){
		Vector3	tempVec;

		if(null != this.targetObj)
		{
			// targetObj is raised to y 55 and downBackImg hidden only in eUIS_MsgDepo or
			// eUIS_Record; elsewhere downBackImg is shown and targetObj stays put.
			if(EUIState.eUIS_MsgDepo.Equals(UIControl.GetUIState()) 
			   || EUIState.eUIS_Record.Equals(UIControl.GetUIState()))
			{
				tempVec							= this.targetObj.transform.localPosition;
				tempVec.y						= 55;
				this.targetObj.transform.localPosition			= tempVec;

				this.downBackImg.SetActive(false);
			}
			else
			{
				this.downBackImg.SetActive(true);
			}
		}
	}

	public virtual void OnAnimationEnd()
	{
		// Lifts the bAnimation lock so Update can change the panel again.
		this.bAnimation = false;
	}
}

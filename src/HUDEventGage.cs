/*
 * Drives an event gauge on the HUD. Callers set a target fill with SetFillAmount, and Update moves
 * the shown fill toward it at one unit per second using smoothed frame time. When the fill reaches
 * 1, a small state machine takes over: eHES_FireEvent lasts one frame and switches particle
 * emission on, then eHES_EventTime counts down two seconds before emission stops and the gauge
 * returns to eHES_Normal. SetGageFire swaps which filled sprite is driven, and SetGageBossIcon
 * shows one boss icon. Start must run before Update, because it resolves the filled sprite that
 * UpdateNormal writes to.
 */
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class HUDEventGage : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject moveIconSprObj;

	public UnityEngine.GameObject loadingImgObj;

	public UnityEngine.GameObject progressImgObj;

	public UnityEngine.GameObject endIconSprObj;

	public UnityEngine.GameObject particleObj;

	public UnityEngine.GameObject skullEyeObj;

	public UnityEngine.GameObject fireObj;

	public UILabel percentageLbl;

	/// <summary>
	/// Whole-number percentage of the shown fill, refreshed only while the fill is moving; a fill
	/// of 0.5 stores 50.
	/// </summary>
	public int percentageTemp;

	public UnityEngine.GameObject bossIconQueen;

	public UnityEngine.GameObject bossIconRabbit;

	public UnityEngine.GameObject bossIconKing;

	public UnityEngine.GameObject bossIconWorm;

	public UnityEngine.GameObject bossIconAlice;

	[UnityEngine.HideInInspector]
	public UIFilledSprite uiFilledSprite;

	[UnityEngine.HideInInspector]
	public float basePosX;

	[UnityEngine.HideInInspector]
	public float localFillAmount;

	public float targetFillAmount;

	[UnityEngine.HideInInspector]
	public float endIconSprBaseScaleX;

	[UnityEngine.HideInInspector]
	public float endIconSprBaseScaleY;

	public EHudEventGageState state;

	/// <summary>
	/// Seconds left in the eHES_EventTime phase; set to 2 on entry and clamped to 0 on exit.
	/// </summary>
	public float eventLifeTime;

	public HUDEventGage()
	{
		state = EHudEventGageState.eHES_Normal;
	}

	public virtual void Start()
	{
		uiFilledSprite = loadingImgObj.GetComponent<UIFilledSprite>();
		SetEmit(false);
		fireObj.SetActive(false);
	}

	public virtual void SetEmit(bool enabled)
	{
		// Collects every ParticleEmitter under particleObj, including nested children, so one call
		// starts or stops the whole effect.
		UnityEngine.ParticleEmitter[] array = particleObj.GetComponentsInChildren<UnityEngine.ParticleEmitter>();
		for (int i = 0; i < ((System.Array)array).Length; i++)
		{
			array[i].emit = enabled;
		}
	}

	public virtual void Update()
	{
		// Only the three listed states do anything; any other value leaves the gauge frozen.
		EHudEventGageState eHudEventGageState = state;
		if (eHudEventGageState == EHudEventGageState.eHES_Normal)
		{
			UpdateNormal();
		}
		else
		{
			if (eHudEventGageState == EHudEventGageState.eHES_FireEvent)
			{
				UpdateFireEvent();
			}
			else
			{
				if (eHudEventGageState == EHudEventGageState.eHES_EventTime)
				{
					UpdateEventTime();
				}
			}
		}
	}

	public virtual void SetFillAmount(float fillAmount)
	{
		// Only records the goal; the displayed fill catches up over the following frames.
		targetFillAmount = fillAmount;
	}

	public virtual void UpdateNormal()
	{
		// Does nothing once the shown fill equals the target, so after the fire event sets both to
		// 1 the gauge stays full until a new target arrives.
		if (localFillAmount != targetFillAmount)
		{
			if (!(localFillAmount >= targetFillAmount))
			{
				// Moves by frame time, so the fill changes at one unit per second: rising from 0.2
				// to 0.7 takes about half a second.
				localFillAmount += UnityEngine.Time.smoothDeltaTime;
				if (!(targetFillAmount >= localFillAmount))
				{
					// Snaps to the target on overshoot so the fill never passes it.
					localFillAmount = targetFillAmount;
				}
			}
			else
			{
				if (!(targetFillAmount >= localFillAmount))
				{
					localFillAmount -= UnityEngine.Time.smoothDeltaTime;
					if (!(localFillAmount >= targetFillAmount))
					{
						localFillAmount = targetFillAmount;
					}
				}
			}
			uiFilledSprite.fillAmount = localFillAmount;
			// Reaching full locks both the shown and the target fill at 1 and hands control to the
			// fire event on the next frame.
			if (!(1 > uiFilledSprite.fillAmount))
			{
				localFillAmount = 1;
				targetFillAmount = 1;
				uiFilledSprite.fillAmount = 1;
				state = EHudEventGageState.eHES_FireEvent;
			}
			percentageTemp = UnityBuiltins.parseInt(uiFilledSprite.fillAmount * 100f);
		}
	}

	public virtual void UpdateFireEvent()
	{
		state = EHudEventGageState.eHES_EventTime;
		SetEmit(true);
		// Length in seconds of the particle burst that UpdateEventTime counts down.
		eventLifeTime = 2;
	}

	public virtual void UpdateEventTime()
	{
		eventLifeTime -= UnityEngine.Time.smoothDeltaTime;
		// Once the timer runs out, emission stops and the gauge returns to normal filling.
		if (!(eventLifeTime > 0))
		{
			eventLifeTime = 0;
			SetEmit(false);
			state = EHudEventGageState.eHES_Normal;
		}
	}

	public virtual void SetGageFire(bool flag)
	{
		bool flag2 = true;
		// The fire object follows the flag, while the gauge image swaps between the loading and
		// progress sprites.
		fireObj.SetActive(flag);
		if (flag == flag2)
		{
			loadingImgObj.SetActive(false);
			progressImgObj.SetActive(true);
			// localFillAmount is kept, and the newly driven sprite is written only when the shown
			// fill next differs from the target.
			uiFilledSprite = progressImgObj.GetComponent<UIFilledSprite>();
		}
		else
		{
			loadingImgObj.SetActive(true);
			progressImgObj.SetActive(false);
			uiFilledSprite = loadingImgObj.GetComponent<UIFilledSprite>();
		}
	}

	public virtual void SetGageBossIcon(int type)
	{
		// Types 0 to 4 each show exactly one of the five boss icons and hide the rest; any other
		// value changes nothing.
		switch (type)
		{
			case 0:
			{
				bossIconQueen.SetActive(true);
				bossIconRabbit.SetActive(false);
				bossIconKing.SetActive(false);
				bossIconWorm.SetActive(false);
				bossIconAlice.SetActive(false);
				break;
			}
			case 1:
			{
				bossIconQueen.SetActive(false);
				bossIconRabbit.SetActive(true);
				bossIconKing.SetActive(false);
				bossIconWorm.SetActive(false);
				bossIconAlice.SetActive(false);
				break;
			}
			case 2:
			{
				bossIconQueen.SetActive(false);
				bossIconRabbit.SetActive(false);
				bossIconKing.SetActive(true);
				bossIconWorm.SetActive(false);
				bossIconAlice.SetActive(false);
				break;
			}
			case 3:
			{
				bossIconQueen.SetActive(false);
				bossIconRabbit.SetActive(false);
				bossIconKing.SetActive(false);
				bossIconWorm.SetActive(true);
				bossIconAlice.SetActive(false);
				break;
			}
			case 4:
			{
				bossIconQueen.SetActive(false);
				bossIconRabbit.SetActive(false);
				bossIconKing.SetActive(false);
				bossIconWorm.SetActive(false);
				bossIconAlice.SetActive(true);
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
}

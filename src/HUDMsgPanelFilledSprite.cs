/*
 * Plays a wipe-in, hold and wipe-out sequence on its own filled sprite each time the object is
 * activated, then deactivates the object. Update runs one phase per state, and each phase counts
 * lifeTime down by smoothed frame time. With the durations set in Awake, the message wipes in over
 * 0.1 s, holds for 1.5 s and wipes out over 0.1 s.
 */
using System;

[Serializable]
public class HUDMsgPanelFilledSprite : UnityEngine.MonoBehaviour
{
	public EHudEffectPanelFilledSpriteMsgState state;

	public float lifeTime;

	public float fadeInLifeTime;

	public float stayLifeTime;

	public float fadeOutLifeTime;

	[UnityEngine.HideInInspector]
	public UIFilledSprite uiFilledSprite;

	public HUDMsgPanelFilledSprite()
	{
		state = EHudEffectPanelFilledSpriteMsgState.eHFS_None;
	}

	public virtual void Awake()
	{
		uiFilledSprite = ((UnityEngine.Component)this).GetComponent<UIFilledSprite>();
		// These fixed durations replace any values set in the inspector, because Awake runs after
		// serialized fields are loaded.
		fadeInLifeTime = 0.1f;
		stayLifeTime = 1.5f;
		fadeOutLifeTime = 0.1f;
	}

	public virtual void OnEnable()
	{
		// Restarts the sequence on every activation, so a message is reshown simply by
		// reactivating its object.
		Start();
	}

	public virtual void Start()
	{
		state = EHudEffectPanelFilledSpriteMsgState.eHFS_FadeIn;
		lifeTime = fadeInLifeTime;
		uiFilledSprite.invert = false;
	}

	public virtual void Update()
	{
		EHudEffectPanelFilledSpriteMsgState eHudEffectPanelFilledSpriteMsgState = state;
		if (eHudEffectPanelFilledSpriteMsgState == EHudEffectPanelFilledSpriteMsgState.eHFS_FadeIn)
		{
			UpdateFadeIn();
		}
		else
		{
			if (eHudEffectPanelFilledSpriteMsgState == EHudEffectPanelFilledSpriteMsgState.eHFS_Stay)
			{
				UpdateFadeStay();
			}
			else
			{
				if (eHudEffectPanelFilledSpriteMsgState == EHudEffectPanelFilledSpriteMsgState.eHFS_StayOut)
				{
					UpdateFadeOut();
				}
			}
		}
	}

	public virtual void UpdateFadeIn()
	{
		lifeTime -= UnityEngine.Time.smoothDeltaTime;
		// Fill rises from 0 to 1 as lifeTime falls; with 0.05 s left of 0.1, the fill is 0.5.
		uiFilledSprite.fillAmount = 1 - (lifeTime / fadeInLifeTime);
		if (!(lifeTime > 0))
		{
			state = EHudEffectPanelFilledSpriteMsgState.eHFS_Stay;
			lifeTime = stayLifeTime;
		}
	}

	public virtual void UpdateFadeStay()
	{
		lifeTime -= UnityEngine.Time.smoothDeltaTime;
		if (!(lifeTime > 0))
		{
			state = EHudEffectPanelFilledSpriteMsgState.eHFS_StayOut;
			lifeTime = fadeOutLifeTime;
			// invert is set before the fill shrinks from 1 toward 0, and Start clears it again for
			// the next showing.
			uiFilledSprite.invert = true;
		}
	}

	public virtual void UpdateFadeOut()
	{
		lifeTime -= UnityEngine.Time.smoothDeltaTime;
		uiFilledSprite.fillAmount = lifeTime / fadeOutLifeTime;
		if (!(lifeTime > 0))
		{
			state = EHudEffectPanelFilledSpriteMsgState.eHFS_None;
			lifeTime = 0;
			((UnityEngine.Component)this).gameObject.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Left and right arrow buttons that step the global HUD layout option,
 * MyInfo.gGameOptionInfo.mHUDType, through left hand, both hands and right hand, and show the
 * matching icon in targetImg. OnClick changes the option and refreshes the icon. Whenever
 * Define.IsUpdateTime(0.1f, ...) allows, Update disables an arrow's UIImageButton if the option
 * already sits at that arrow's end. Both arrows share the one global value, so a click on either
 * is picked up by the other at its next check.
 */
using System;

[Serializable]
public class OptionPanelHUDControlBtn : UnityEngine.MonoBehaviour
{
	public EHUDOptionPanelBtnType btnType;

	public UISprite targetImg;

	[UnityEngine.HideInInspector]
	public UIImageButton imageButton;

	[UnityEngine.HideInInspector]
	public LocalTime localUpdateTime;

	public OptionPanelHUDControlBtn()
	{
		btnType = EHUDOptionPanelBtnType.eHOBT_None;
	}

	public virtual void Start()
	{
		// Must be resolved before Update reads imageButton.enabled.
		imageButton = (UIImageButton)((UnityEngine.Component)this).GetComponent(typeof(UIImageButton));
		// Outside HomeScene the icon is drawn from the stored option at start; OnEnable refreshes
		// it regardless of scene.
		if (UnityEngine.Application.loadedLevelName != "HomeScene")
		{
			ChangeTargetImage(MyInfo.gGameOptionInfo.mHUDType);
		}
	}

	public virtual void OnEnable()
	{
		ChangeTargetImage(MyInfo.gGameOptionInfo.mHUDType);
	}

	public virtual void Update()
	{
		if (!Define.IsUpdateTime(0.1f, localUpdateTime))
		{
			return;
		}
		EHUDOptionPanelBtnType eHUDOptionPanelBtnType = btnType;
		if (eHUDOptionPanelBtnType == EHUDOptionPanelBtnType.eHOBT_LeftScroll)
		{
			if (((System.Enum)MyInfo.gGameOptionInfo.mHUDType).Equals(EOptionHUDPosition.eOHP_LeftHand))
			{
				// Writes enabled only when it differs, so the button is not toggled on every
				// check.
				if (((UnityEngine.Behaviour)imageButton).enabled)
				{
					((UnityEngine.Behaviour)imageButton).enabled = false;
				}
			}
			else
			{
				if (!((UnityEngine.Behaviour)imageButton).enabled)
				{
					((UnityEngine.Behaviour)imageButton).enabled = true;
				}
			}
		}
		else
		{
			if (eHUDOptionPanelBtnType == EHUDOptionPanelBtnType.eHOBT_RightScroll)
			{
				if (((System.Enum)MyInfo.gGameOptionInfo.mHUDType).Equals(EOptionHUDPosition.eOHP_RightHand))
				{
					if (((UnityEngine.Behaviour)imageButton).enabled)
					{
						((UnityEngine.Behaviour)imageButton).enabled = false;
					}
				}
				else
				{
					if (!((UnityEngine.Behaviour)imageButton).enabled)
					{
						((UnityEngine.Behaviour)imageButton).enabled = true;
					}
				}
			}
		}
	}

	public virtual void OnClick()
	{
		EOptionHUDPosition mHUDType = MyInfo.gGameOptionInfo.mHUDType;
		EHUDOptionPanelBtnType eHUDOptionPanelBtnType = btnType;
		if (eHUDOptionPanelBtnType == EHUDOptionPanelBtnType.eHOBT_LeftScroll)
		{
			if (!((System.Enum)mHUDType).Equals(EOptionHUDPosition.eOHP_LeftHand))
			{
				// Stepping by the underlying integer requires the three positions to be
				// consecutive, with LeftHand lowest and RightHand highest; under that order,
				// BothHands minus one is LeftHand. At the end value the click leaves the option
				// unchanged.
				mHUDType = ((EOptionHUDPosition)((int)mHUDType - 1));
			}
		}
		else
		{
			if (eHUDOptionPanelBtnType == EHUDOptionPanelBtnType.eHOBT_RightScroll)
			{
				if (!((System.Enum)mHUDType).Equals(EOptionHUDPosition.eOHP_RightHand))
				{
					mHUDType = ((EOptionHUDPosition)((int)mHUDType + 1));
				}
			}
		}
		// Written back even when unchanged, so a click at an end only redraws the icon.
		MyInfo.gGameOptionInfo.mHUDType = mHUDType;
		ChangeTargetImage(MyInfo.gGameOptionInfo.mHUDType);
	}

	public virtual void ChangeTargetImage(EOptionHUDPosition optionHUDType)
	{
		EOptionHUDPosition eOptionHUDPosition = optionHUDType;
		// Any value other than the three positions leaves the sprite unchanged.
		if (eOptionHUDPosition == EOptionHUDPosition.eOHP_LeftHand)
		{
			targetImg.spriteName = "OptionHUDCtrlLeftHandIcon";
		}
		else
		{
			if (eOptionHUDPosition == EOptionHUDPosition.eOHP_BothHands)
			{
				targetImg.spriteName = "OptionHUDCtrlBothHandsIcon";
			}
			else
			{
				if (eOptionHUDPosition == EOptionHUDPosition.eOHP_RightHand)
				{
					targetImg.spriteName = "OptionHUDCtrlRightHandIcon";
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Left and right arrows that step the global sensitivity, MyInfo.gGameOptionInfo.mSensitivity, by
 * one within 1 to 10 and show it in targetLbl. Whenever Define.IsUpdateTime(0.1f, ...) allows,
 * Update disables an arrow at its limit: the left one at 1 or below, and the right one at 10 or
 * above.
 */
using System;

[Serializable]
public class OptionPanelSensitivityBtn : UnityEngine.MonoBehaviour
{
	public EOptionPanelSensitivityBtnType btnType;

	public UILabel targetLbl;

	[UnityEngine.HideInInspector]
	public UIImageButton imageButton;

	[UnityEngine.HideInInspector]
	public LocalTime localUpdateTime;

	public OptionPanelSensitivityBtn()
	{
		btnType = EOptionPanelSensitivityBtnType.eOSBT_None;
	}

	public virtual void Start()
	{
		imageButton = (UIImageButton)((UnityEngine.Component)this).GetComponent(typeof(UIImageButton));
		if (UnityEngine.Application.loadedLevelName != "HomeScene")
		{
			// "#0" prints the value as a whole number with at least one digit, so 7 shows as "7".
			targetLbl.text = MyInfo.gGameOptionInfo.mSensitivity.ToString("#0");
		}
	}

	public virtual void OnEnable()
	{
		targetLbl.text = MyInfo.gGameOptionInfo.mSensitivity.ToString("#0");
	}

	public virtual void Update()
	{
		if (!Define.IsUpdateTime(0.1f, localUpdateTime))
		{
			return;
		}
		EOptionPanelSensitivityBtnType eOptionPanelSensitivityBtnType = btnType;
		if (eOptionPanelSensitivityBtnType == EOptionPanelSensitivityBtnType.eOSBT_LeftScroll)
		{
			// A value below 1 also disables the left arrow, and OnClick would not lower it
			// further.
			if (MyInfo.gGameOptionInfo.mSensitivity <= 1)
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
		else
		{
			if (eOptionPanelSensitivityBtnType == EOptionPanelSensitivityBtnType.eOSBT_RightScroll)
			{
				if (10 <= MyInfo.gGameOptionInfo.mSensitivity)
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
		EOptionPanelSensitivityBtnType eOptionPanelSensitivityBtnType = btnType;
		if (eOptionPanelSensitivityBtnType == EOptionPanelSensitivityBtnType.eOSBT_LeftScroll)
		{
			// The 1 < value guard keeps a click from taking the setting under 1: from 2 it goes to
			// 1, and from 1 it stays. The right arrow mirrors this with 10 as the cap.
			if (1 < MyInfo.gGameOptionInfo.mSensitivity)
			{
				MyInfo.gGameOptionInfo.mSensitivity = MyInfo.gGameOptionInfo.mSensitivity - 1;
			}
		}
		else
		{
			if (eOptionPanelSensitivityBtnType == EOptionPanelSensitivityBtnType.eOSBT_RightScroll)
			{
				if (MyInfo.gGameOptionInfo.mSensitivity < 10)
				{
					MyInfo.gGameOptionInfo.mSensitivity = MyInfo.gGameOptionInfo.mSensitivity + 1;
				}
			}
		}
		// The label is refreshed after every click, even a clamped one, so it always matches the
		// stored setting.
		targetLbl.text = MyInfo.gGameOptionInfo.mSensitivity.ToString("#0");
	}

	public virtual void Main()
	{
	}
}

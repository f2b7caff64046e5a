using UnityEngine;

/// <summary>
/// The gift window of the home screen (Anchor/Popup/PresentPanel). TitlePanelTitleImg opens it on
/// the title tap when the tutorial guide does not start there.
/// </summary>
[System.Serializable]
public class TitlePresentPanel : MonoBehaviour
{
	public virtual void InitPresentPanel()
	{
		// Slides the window in with its tween; its close button plays the tween back.
		(GetComponent(typeof(UIButtonTween)) as UIButtonTween).Play(true);
	}
}

// Stand-in for NGUI 2.x's UIImageButton (a button that swaps its sprite by state), written for this
// project to run headless. Only the normal look is applied: the headless build has no hover/press.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	void OnEnable()
	{
		if (target != null && !string.IsNullOrEmpty(normalSprite)) target.spriteName = normalSprite;
	}
}

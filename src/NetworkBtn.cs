/*
 * Toggles the global MyInfo.gUseNetwork switch on each click and keeps checkedImg enabled exactly
 * when it is on, matching its value from Start.
 */
using UnityEngine;

[System.Serializable]
public class NetworkBtn : MonoBehaviour
{
    public UISprite checkedImg;

	public virtual void Start()
	{
		this.checkedImg.enabled	= MyInfo.gUseNetwork;
	}

	public virtual void OnClick()
	{
		if(true == MyInfo.gUseNetwork)
		{
			MyInfo.gUseNetwork		= false;
			this.checkedImg.enabled	= MyInfo.gUseNetwork;
		}
		else
		{
			MyInfo.gUseNetwork		= true;
			this.checkedImg.enabled	= MyInfo.gUseNetwork;
		}
	}
}

// Stand-in for NGUI 2.x's UIScrollBar, written for this project to run headless: it keeps its
// scroll value (0 at the start, 1 at the end).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	float mScroll;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}

	public float barSize = 1f;
}

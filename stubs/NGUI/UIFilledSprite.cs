// Stand-in for NGUI 2.x's UIFilledSprite (a sprite drawn partly filled, e.g. a gauge), written for
// this project to run headless.
using UnityEngine;

public class UIFilledSprite : UISprite
{
	float mFillAmount = 1f;

	/// <summary>How much of the sprite is filled, kept between 0 and 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>Fills from the other side.</summary>
	public bool invert;
}

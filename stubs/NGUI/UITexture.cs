// Stand-in for NGUI 2.x's UITexture (a widget that shows a whole texture), written for this project
// to run headless.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

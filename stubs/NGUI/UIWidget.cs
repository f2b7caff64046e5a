// Stand-in for NGUI 2.x's UIWidget (base of labels, sprites and textures), written for this
// project to run headless. Nothing is drawn; the widget only keeps its state.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>Would size the widget to its art; there is no art here, so it keeps its size.</summary>
	public virtual void MakePixelPerfect() { }
}

// Stand-in for NGUI 2.x's UIPanelAlpha (fades the widgets below it), written for this project to run
// headless: it keeps its alpha; nothing is drawn.
using UnityEngine;

public class UIPanelAlpha : MonoBehaviour
{
	public float alpha = 1f;
}

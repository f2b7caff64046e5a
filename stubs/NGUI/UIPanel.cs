// Stand-in for NGUI 2.x's UIPanel, written for this project to run headless: it keeps its clip
// rectangle (center x, center y, width, height) and clips nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

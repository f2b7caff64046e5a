// Stand-in for NGUI 2.x's SpringPanel (springs a scrolled panel to a target position), written for
// this project to run headless: it keeps its target; the code places the panel itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;
}

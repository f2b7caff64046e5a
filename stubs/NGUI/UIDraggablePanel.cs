// Stand-in for NGUI 2.x's UIDraggablePanel (a panel scrolled by dragging), written for this project
// to run headless; the code only reads its transform.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
}

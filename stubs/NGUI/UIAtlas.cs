// Stand-in for NGUI 2.x's UIAtlas (a sprite sheet), written for this project to run headless; the
// code only hands atlases to sprites, so it holds nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}

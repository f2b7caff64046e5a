using UnityEngine;

[System.Serializable]
public class item_box_movement : MonoBehaviour {

	// Update is called once per frame
	public virtual void Update () {
		// This spins the box at 30 degrees per second about Y, independent of frame rate, so one
		// full turn takes 12 seconds.
		transform.Rotate(0, 30 * Time.deltaTime, 0);
	}
}

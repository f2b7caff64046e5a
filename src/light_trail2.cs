/*
 * Behaves like light_trail but with preset speeds. It spins and drifts the object, then removes it
 * about two seconds after its first frame.
 */
using UnityEngine;

public class light_trail2 : MonoBehaviour {
	
		public float rotateSpeed = 16;
		public float moveSpeedX = -8;
		public float moveSpeedY = 1;
		public float moveSpeedZ = -8;

		void Start () {
		
		}
	
		void Update () {
				// With the default of 16, this is 16 degrees per frame, not per second.
				transform.Rotate (0, rotateSpeed, 0);
				transform.Translate (moveSpeedX * Time.deltaTime, moveSpeedY * Time.deltaTime, moveSpeedZ * Time.deltaTime);
				Destroy (gameObject, 2);
		}
}

/*
 * Spins the object and moves it in local space each frame. Movement is scaled by frame time;
 * rotation is applied per frame.
 */
using UnityEngine;

public class light_trail : MonoBehaviour {

		public float rotateSpeed;
		public float moveSpeedX;
		public float moveSpeedY;
		public float moveSpeedZ;

		void Start () {

		}
	
		void Update () {
				transform.Rotate (0, rotateSpeed, 0);
				transform.Translate (moveSpeedX * Time.deltaTime, moveSpeedY * Time.deltaTime, moveSpeedZ * Time.deltaTime);
				// Runs every frame, but the delayed destroy queued on the first frame is the one
				// that removes the object.
				Destroy (gameObject, 2);
		}
}

/*
 * Keeps the camera a set distance from the target along the target's yaw, easing distance and
 * height toward values picked by the current camera state. SetNextState only records a request;
 * LateUpdate applies it through UpdateParameter on the next frame, and Awake applies the starting
 * state.
 */
using UnityEngine;


[System.SerializableAttribute]
public class SmoothFollowCamera : MonoBehaviour {
	public ECameraState nextCameraState = ECameraState.eCS_Normal;
	
	public ECameraState curCameraState = ECameraState.eCS_None;
	
	public Transform target;
	
	public float curDistance;
	
	public float wantedDistance;
	
	public float heightDamping = 2.0f;
	
	public float curHeight;
	
	public float wantedHeight;
	
	public float distanceDamping = 3.0f;
	
	public float curRotationAngleY;
	
	public float wantedRotationAngleY;
	
	public float rotationDamping = 1.0f;
	
	
	public virtual void Awake() {
		UpdateParameter();
	}

	
	public virtual void UpdateParameter() {
		curCameraState = nextCameraState;

		switch(curCameraState) {
		case ECameraState.eCS_Normal:
			wantedDistance = 11;
			distanceDamping = 1.5f;
			wantedHeight = 8;
			heightDamping = 1.5f;
			wantedRotationAngleY = 0;
			rotationDamping = 0;
			break;
		case ECameraState.eCS_Run:
			wantedDistance = 17;
			distanceDamping = 1.5f;
			wantedHeight = 7;
			heightDamping = 1.5f;
			wantedRotationAngleY = 0;
			rotationDamping = 0;
			break;
		case ECameraState.eCS_Follow:
			wantedDistance = 12;
			distanceDamping = 1.5f;
			wantedHeight = 6;
			heightDamping = 1.5f;
			wantedRotationAngleY = 0;
			rotationDamping = 0;
			break;
		}
	}
	
	public virtual void LateUpdate() {
		if(!target)
			return;
		
		// A state change from SetNextState is applied here, so this frame's easing already uses
		// the new wanted values.
		if(!curCameraState.Equals(nextCameraState))
			UpdateParameter();
		
		Quaternion rotation = Quaternion.Euler (0, target.eulerAngles.y, 0);
		
		curHeight = transform.position.y;
		float targetHeight = target.position.y + wantedHeight;
		// Lerp closes a fraction of the gap each frame: with damping 1.5 and 0.02 s frames, t is
		// 0.03, so 3% of the remaining height gap is closed.
		curHeight = Mathf.Lerp(curHeight, targetHeight, heightDamping * Time.deltaTime);
		
		transform.position = target.position;
		
		curDistance = Mathf.Lerp(curDistance, wantedDistance, distanceDamping * Time.deltaTime);
		// The offset follows the target's forward after yaw only, so the camera sits ahead of the
		// target; the next line then replaces the height with the eased value.
		transform.position = transform.position + rotation * Vector3.forward * curDistance;
		transform.position = new Vector3(transform.position.x , curHeight , transform.position.z);
	}
	
	public virtual void SetNextState(ECameraState state) {
		nextCameraState = state;
	}
}

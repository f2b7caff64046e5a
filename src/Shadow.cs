/*
 * Keeps a flat shadow under its parent by pinning it at height shadowHeight under the parent's x
 * and z, and shrinks it as the parent rises.
 */
using UnityEngine;

[System.Serializable]
public class Shadow : MonoBehaviour {

	public float shadowHeight = 0.05f;
	public float parentY;

	public float scaleX = 1.0f;
	public float scaleY = 1.0f;
	public float dist;
	public float distCorrection = 2.0f;
	public float tempScaleX;
	public float tempScaleY;

	public SphereCollider sphere;

	/// <summary>
	/// Base size is the Inspector scale times the parent's SphereCollider radius, if there is one,
	/// times the current local scale, so radius 0.5 and local scale 2 give 1.
	/// </summary>
	public virtual void Awake () {
		if (this.transform.parent != null) {
			sphere = ((SphereCollider) this.transform.parent.gameObject.GetComponent(typeof(SphereCollider)));
			if (this.transform.parent != null)
				parentY =  this.transform.parent.position.y;

			if (sphere != null) {
				scaleX *= sphere.radius;
				scaleY *= sphere.radius;
			}
		} 

		scaleX = this.transform.localScale.x * scaleX;
		scaleY = this.transform.localScale.y * scaleY;
		this.transform.localScale = new Vector3(scaleX, this.transform.localScale.y, this.transform.localScale.z);
		this.transform.localScale = new Vector3(this.transform.localScale.x, scaleY, this.transform.localScale.z);
	}
	
	public virtual void Update () {
		this.transform.position = new Vector3(this.transform.position.x, shadowHeight, this.transform.position.z);
		if (this.transform.parent != null) {
			this.transform.position = new Vector3(this.transform.parent.position.x, this.transform.position.y, this.transform.position.z);

			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.parent.position.z);

			// The two shadowHeight terms cancel, so dist is the parent's height. Above 0.001 it is
			// divided by distCorrection, at or below 0 it becomes 1, and values in between stay as
			// they are.
			dist = this.transform.parent.position.y + shadowHeight - shadowHeight;
			if (dist > 0.001f)
				dist = dist / distCorrection ;
			else if (dist <= 0)
				dist = 1.0f;


			// With scaleX 1, a parent at height 4 gives dist 2 and a shadow 0.5 wide, while at
			// height 1 the ratio is 2 and full size is kept. The 0.1 floor keeps the shadow at a
			// tenth of its base size or more.
			tempScaleX = scaleX / dist ;
			tempScaleY = scaleY / dist ;
			if (tempScaleX < 0.1f)
				tempScaleX = 0.1f;
			if (tempScaleY < 0.1f)
				tempScaleY = 0.1f;
			if (tempScaleX < 1.0f) {
				this.transform.localScale = new Vector3(scaleX * tempScaleX, this.transform.localScale.y, this.transform.localScale.z);
			}

			else {
				this.transform.localScale = new Vector3(scaleX, this.transform.localScale.y, this.transform.localScale.z);
			}

			if (tempScaleY < 1.0f) {
				this.transform.localScale = new Vector3(this.transform.localScale.x, scaleY * tempScaleY, this.transform.localScale.z);
			}

			else {
				this.transform.localScale = new Vector3(this.transform.localScale.x, scaleY, this.transform.localScale.z);
			}
		}
	}
	public virtual void Main () {}
}

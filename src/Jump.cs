/*
 * Moves this object's transform through a simple vertical jump. An on-screen button starts a jump
 * only when none is running. Each frame, Update adds jumpPower times frame time to y, then lowers
 * jumpPower by jumpInc. Once y reaches zero or below, y is clamped to zero and the jump ends.
 */
#pragma warning disable 0108
#pragma warning disable 1591
using System;
using UnityEngine;

[Serializable]
public class Jump : UnityEngine.MonoBehaviour {
	
	public bool isJump;
	public float startPower;
	public float jumpInc;
	public float jumpPower;
	public float zLength;
	public float zInc;
	
	public Jump() {
		this.startPower = 30F;
		this.jumpInc = 2F;
		this.zLength = 10F;
	}
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		bool jumpFlag = true;
		if ((this.isJump == jumpFlag))
		{
			float nextY = (this.transform.position.y + (this.jumpPower * UnityEngine.Time.deltaTime));
			UnityEngine.Vector3 tempPos = this.transform.position;
			float assignedY;
			tempPos.y = (assignedY = nextY);
			UnityEngine.Vector3 assignedPos;
			this.transform.position = (assignedPos = tempPos);
			// The decrease happens once per frame and is not scaled by deltaTime, so jumpPower
			// turns negative and the object falls back.
			this.jumpPower = (this.jumpPower - this.jumpInc);
			if ((0 >= this.transform.position.y))
			{
				this.isJump = false;
				int groundY = ((int)(0));
				UnityEngine.Vector3 groundPos = this.transform.position;
				float assignedGroundY;
				groundPos.y = (assignedGroundY = groundY);
				UnityEngine.Vector3 assignedGroundPos;
				this.transform.position = (assignedGroundPos = groundPos);
			}
		}
	}
	
	public virtual void OnGUI() {
		if ((UnityEngine.GUI.Button(new UnityEngine.Rect(100, 100, 100, 100), "Jump!!") 
					&& !this.isJump))
		{
			this.isJump = true;
			this.jumpPower = this.startPower;
			// With the defaults, 30 / 2 = 15 frames of rise, times 2, plus 1 gives 31, so zInc =
			// 10 / 31, about 0.32.
			this.zInc = (this.zLength / (((this.startPower / this.jumpInc)
						* 2)
						+ 1));
		}
	}
	
	public virtual void Main() {
	}
}

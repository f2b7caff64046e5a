/*
 * Counts Update calls and, once more than a second of game time passes, shows the count on the
 * label, restarting at one for that frame.
 */
using UnityEngine;


[System.SerializableAttribute]
public class ShowFPS : MonoBehaviour {
	public float beforeTime;
	
	public int updateCnt;
	
	public UILabel displayLbl;
	
	
	public virtual void Awake() {
		beforeTime = Time.time;
		updateCnt = 0;
	}

	
	public virtual void Update() {
		if(Time.time - beforeTime > 1) {
			displayLbl.text = updateCnt.ToString("#0");
			updateCnt = 1;
			beforeTime = Time.time;
		} else {
			++updateCnt;
		}
	}
}

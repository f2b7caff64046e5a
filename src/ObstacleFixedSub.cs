/*
 * Relays the end of the rising animation to the parent object, then stops this object's animation.
 */
using UnityEngine;

[System.Serializable]
public class ObstacleFixedSub : MonoBehaviour {	
	public ObstacleFixedSub() {
	}

	public void RisingStart() {
	
	}
	
	public void RisingFinish() {//오브젝트가 등장한 시작 애니메이션이 끝남.
		gameObject.transform.parent.SendMessage("RisingEffect", false);
		
		animation.Stop();
	}
}

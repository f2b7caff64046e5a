/*
 * Moves the lobby forward each frame. Awake seeds the play speed from the lobby speed. Update
 * decrypts the speed and distance, adds speed times frame time, and stores the distance and
 * per-frame step back in encrypted form.
 */
using UnityEngine;

[System.Serializable]
public class LobbyManager : MonoBehaviour {
	public float prevDistance;
	
	public virtual void Awake () {
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(GameSceneInfo.LobbySpeed);
	}
	
	public virtual void Update () {
		float angle;
		
		angle = 0;
		float distance;
		distance = 0;
		float deltaDistance;
		deltaDistance = 0;
		
		angle = JTool.DecryptFloat(GameSceneInfo.PlaySpeed);
		distance = JTool.DecryptFloat(GameSceneInfo.PlayDistance);
		deltaDistance = JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta);
		
		prevDistance = distance;
		distance += angle * Time.deltaTime;
		deltaDistance = distance - prevDistance;
		
		GameSceneInfo.PlaySpeed = JTool.EncryptFloat(angle);
		GameSceneInfo.PlayDistance = JTool.EncryptFloat(distance);
		GameSceneInfo.PlayDistanceDelta = JTool.EncryptFloat(deltaDistance);
	}
}

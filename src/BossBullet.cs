/*
 * Moves the bullet along its local forward axis at bulletSpeed units per second. It stops while
 * the scene is paused or in death state and is destroyed once its world z exceeds checkPoint.
 */
using UnityEngine;

[System.Serializable]
public class BossBullet : MonoBehaviour
{
	
	
	public float bulletSpeed = 20f;
	public float transition;
	public float checkPoint = -85.0f;
	
	public new void Start () 
	{
		// This reassignment overrides any bulletSpeed set in the Inspector.
		bulletSpeed = 20.0f;
	}
	
	public new void Update () 
	{
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_PAUSE) == GameSceneInfo.GST_PAUSE
		|| (GameSceneInfo.GameSceneType & GameSceneInfo.GST_DEATH) == GameSceneInfo.GST_DEATH)
		{
			return;
		}
		
		transition = Time.deltaTime * bulletSpeed;
		
		transform.Translate(Vector3.forward * transition);
	
		// if the bullet is beyond the checkpoint destroy the bullet
		if (transform.position.z > checkPoint)
		{
		Destroy(gameObject);
		}
	}
	
	public new void Main()
	{
	}
}

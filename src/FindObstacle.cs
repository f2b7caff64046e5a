/*
 * Forwards any entered collider tagged "Obstacle" that carries an Obstacle component to the parent
 * object through AttackToObstacle, except in rush mode.
 */
using System;
using UnityEngine;

[Serializable]
public class FindObstacle : MonoBehaviour
{
	public FindObstacle()
	{
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		// Bit test on the scene type flags: any mode with the rush bit set ignores obstacles.
		if((GameSceneInfo.GameSceneType & GameSceneInfo.GST_RUSH)  == GameSceneInfo.GST_RUSH)
			return;
		
		if(other.tag == "Obstacle")
		{
			Obstacle obstacle = null;
			obstacle = (Obstacle) other.GetComponent(typeof(Obstacle));
			
			if(obstacle != null)
			{
				// Needs a parent transform; the message carries the obstacle's GameObject.
				transform.parent.SendMessage("AttackToObstacle", other.gameObject);
			}	
		}
	}
	
	public virtual void Main()
	{
	}
}

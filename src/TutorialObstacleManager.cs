/*
 * Spawns tutorial obstacle markers over chosen lanes and clears them again. Awake binds
 * indicatorPos to the child named "IndicatorPos", and SpawnObstacleByType reads that position, so
 * Awake must run before any spawn. For most types, SpawnObstacleByType keeps the y and z of
 * IndicatorPos, takes x from the chosen spawn point, instantiates the indicator prefab and sends
 * it its type. CloseSpawnObstacle destroys the active objects tagged "ObstacleIndicator".
 */
using UnityEngine;
using System;

[System.Serializable]
public class TutorialObstacleManager : MonoBehaviour {
	
	public GameObject player;
	
	public GameObject indicator;
	public Transform indicatorPos;
	
	public GameObject fixedObstacle;
	
	public Transform[] spawnPoint;

	public virtual void Awake (){
		// Replaces any Inspector value with the child found by name; if none is found, only an
		// error is logged.
		indicatorPos = transform.Find ("IndicatorPos");
		
		if (indicatorPos == null)
			Debug.LogError("TutorialObstacleManager::Awake() Do not find Indicator.");
	}
	
	public virtual void CloseSpawnObstacle (){
		GameObject[] allIndicator = null;
		// Only active objects are returned; an empty array skips the loop.
		allIndicator = GameObject.FindGameObjectsWithTag ("ObstacleIndicator");
		for (int i = 0; i < allIndicator.Length; i++){
			Destroy(allIndicator[i]);
		}
	}
	
	/// <summary>
	/// pos must be a valid index into spawnPoint; a type outside 1 to 8 creates nothing.
	/// </summary>
	public virtual void SpawnObstacleByType (int pos  , int type  ){
		GameObject newIndicator = null;
		// Vector3 is a struct, so setting x below leaves indicatorPos unchanged. Example:
		// IndicatorPos at (0, 5, 10) and a spawn point at x = -2 gives (-2, 5, 10).
		Vector3 newIndicatorPos = indicatorPos.position; 
		if (type == 1)
		{
			newIndicatorPos.x = spawnPoint[pos].transform.position.x;
			newIndicator = (GameObject) Instantiate(indicator, newIndicatorPos, Quaternion.identity);
			newIndicator.SendMessage("SetIndicatorType", type);
		}
		else if (type == 2){
			
			newIndicatorPos.x = spawnPoint[pos].transform.position.x;
			newIndicator = (GameObject) Instantiate(indicator, newIndicatorPos, Quaternion.identity);
			newIndicator.SendMessage("SetIndicatorType", type);
		}
		else if (type == 3){
			
			newIndicatorPos.x = spawnPoint[pos].transform.position.x;
			newIndicator = (GameObject) Instantiate(indicator, newIndicatorPos, Quaternion.identity);
			newIndicator.SendMessage("SetIndicatorType", type);
		}
		else if (type == 4){
			
			newIndicatorPos.x = spawnPoint[pos].transform.position.x;
			newIndicator = (GameObject) Instantiate(indicator, newIndicatorPos, Quaternion.identity);
			newIndicator.SendMessage("SetIndicatorType", type);
		}
		else if (type == 5){
			
			// Type 5 uses the spawn point's full position and sends no type message.
			newIndicator = (GameObject) Instantiate(fixedObstacle, spawnPoint[pos].transform.position, Quaternion.identity);
		}
		else if (type == 6){
			
			newIndicatorPos.x = spawnPoint[pos].transform.position.x;
			newIndicator = (GameObject) Instantiate(indicator, newIndicatorPos, Quaternion.identity);
			newIndicator.SendMessage("SetIndicatorType", type);
		}
		else if (type == 7){
			
			newIndicatorPos.x = spawnPoint[pos].transform.position.x;
			newIndicator = (GameObject) Instantiate(indicator, newIndicatorPos, Quaternion.identity);
			newIndicator.SendMessage("SetIndicatorType", type);
		}
		else if (type == 8){
			
			newIndicatorPos.x = spawnPoint[pos].transform.position.x;
			newIndicator = (GameObject) Instantiate(indicator, newIndicatorPos, Quaternion.identity);
			newIndicator.SendMessage("SetIndicatorType", type);
		}
	}
	
	public virtual void Main (){
	}
}

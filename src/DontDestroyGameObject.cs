/*
 * Keeps the GameObject that holds this component alive across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroyGameObject : MonoBehaviour{
	void Awake(){
		DontDestroyOnLoad (this);
	}
}

/*
 * Scene component that only holds an inspector-set application version string.
 */
using UnityEngine;

[System.Serializable]
public class AppMainProcess : MonoBehaviour {
	public string appVersion;
}

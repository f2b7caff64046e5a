/*
 * Keeps one network proxy object alive across scene loads: the first Awake stores its NetworkProxy
 * in MyInfo and marks it persistent, and any later copy destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class InitNetworkProxy : MonoBehaviour {
	public virtual void Awake (){
		if (!MyInfo.gbInitNetwork) {
			print ("网络初始化失败");
			MyInfo.gbInitNetwork = true;
			MyInfo.gNetworkProxy = GetComponent<NetworkProxy> ();
			DontDestroyOnLoad (gameObject);
		} else
			Destroy (gameObject);
	} // end Awake
}

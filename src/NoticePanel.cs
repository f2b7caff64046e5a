/*
 * Relays its own fade-in to every object in notifyObj; objects without an OnFadeIn handler are
 * skipped without error.
 */
using UnityEngine;

[System.Serializable]
public class NoticePanel : MonoBehaviour {
	
	public	GameObject[]		notifyObj;
	
	public virtual void OnFadeIn()
	{
		for(int i = 0 ; i < notifyObj.Length ; i++)
			notifyObj[i].SendMessage("OnFadeIn", SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Relays fade-in and fade-out by message to every notify object, which need not handle them, and
 * tears down the web view on each one.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StipulationPanel : MonoBehaviour
{
	public GameObject[] notifyObj = null;
	
	public void OnFadeIn()
	{
		for(int i = 0; i < notifyObj.Length; ++i)
			notifyObj[i].SendMessage("OnFadeIn", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnFadeOut()
	{
		for(int i = 0; i < notifyObj.Length; ++i)
			notifyObj[i].SendMessage("OnFadeOut", SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void DestroyWebView()
	{
		// GetComponent is called on every entry, so each notify object needs a
		// StipulationPanelWebView for the loop to complete.
		for(int i = 0; i < notifyObj.Length; ++i)
			notifyObj[i].GetComponent<StipulationPanelWebView>().DestroyWebView();
	}
}

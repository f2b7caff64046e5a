// Stand-in for NGUI 2.x's UIButtonMessage (a button that messages a target), written for this project
// to run headless: on a click it sends functionName to target (this object when unset), with this
// object as the argument, as NGUI does.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

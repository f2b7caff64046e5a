/*
 * Keeps one Java-side bridge object shared by every instance through a static field, and forwards
 * named Java method calls to it with no extra arguments, one argument or four.
 */
#pragma warning disable 0108
#pragma warning disable 1591
using System;

[Serializable]
public class AndroidBridge : UnityEngine.MonoBehaviour {

	// 안드로이드 AndroidBrigde 인스턴스
	[NonSerialized]
	public static UnityEngine.AndroidJavaObject JavaObj;

	static AndroidBridge() {
		// 안드로이드 AndroidBrigde 인스턴스
		JavaObj = default(UnityEngine.AndroidJavaObject);
	}
	
	public AndroidBridge() {
	}
	
	/// <summary>
	/// Init 안드로이드 AndroidBridge Java 함수
	/// </summary>
	public virtual void Init() {
		// The static field is filled only once. Later Init calls on any instance reuse it, and any
		// Call made before Init fails on a null reference.
		if ((null == JavaObj))
		{
			UnityEngine.AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.galmezo.dorothy.AndroidBridge");
			JavaObj = jc.CallStatic<UnityEngine.AndroidJavaObject>("Instance");
		}
	}

	public virtual void Call(string str) {
		JavaObj.Call(str);
	}

	public virtual void CallParams(string str, long platformUserID) {
		JavaObj.Call(str, platformUserID);
	}
	
	public virtual void CallParams(string str, int param) {
		JavaObj.Call(str, param);
	}
	
	public virtual void CallParams(string str, long platformUserID, int msgType, int param01, int param02) {
		JavaObj.Call(str, platformUserID, msgType, param01, param02);
	}
	
	public virtual void Main() {
	}
}

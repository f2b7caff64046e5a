// Stand-in for the Java side of the game's Android plugin (the Java class that AndroidBridge.cs names), which
// AndroidBridge reaches through AndroidJavaClass/AndroidJavaObject, written for this project: there is
// no Kakao account, no store and no network here. Installed as EngineHost.JavaHandler by the first
// scene. Every request ("Req…") is answered as the plugin answers a refusal, with the matching "Res…"
// message and {"status":-1} (and the user id it was given) to the object that holds PlatformBridge
// (the first scene's NetworkProxy): a sign-in is refused and a purchase stays unpaid. The code reaches
// it only where MyInfo.gUseKakao or gUseIAP is set, which no start or setting turns on.
using System;
using UnityEngine;

public static class AndroidJava
{
	public const string Receiver = "NetworkProxy";

	public static object Answer(string cls, string member, object[] args, Type want)
	{
		if (!member.StartsWith("Req")) return null;
		string json = "{\"status\":-1" + (args.Length > 0 && args[0] is long ? ",\"user_id\":" + args[0] : "") + "}";
		GameObject go = GameObject.Find(Receiver);
		if (go != null) go.SendMessage("Res" + member.Substring(3), json, SendMessageOptions.DontRequireReceiver);
		return null;
	}
}

/*
 * Gathers log messages in a static list shared by every caller; AddLog wraps each string in a
 * SystemLogInfo and appends it.
 */
using UnityEngine;


[System.SerializableAttribute]
public class SystemLogInfo {
	public string mMsg;
	
	
	public SystemLogInfo() {mMsg = string.Empty;}
}

[System.SerializableAttribute]
public class SystemLog : MonoBehaviour {
	public static System.Collections.Generic.List<SystemLogInfo> g_MsgList = new System.Collections.Generic.List<SystemLogInfo>();

	public static void AddLog(string msg) {
		SystemLogInfo log = new SystemLogInfo();
		log.mMsg = msg;
		g_MsgList.Add(log);
	}
}

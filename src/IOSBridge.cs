#pragma warning disable 1591
using System;

/// <summary>
/// The iOS sibling of AndroidBridge. PlatformBridge only declares a field of this type and never
/// creates or calls it (Init builds an AndroidBridge alone), so the class is empty.
/// </summary>
[Serializable]
public class IOSBridge : UnityEngine.MonoBehaviour {
}

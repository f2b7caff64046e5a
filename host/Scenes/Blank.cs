// The one generic step of the scene building: what the scene files would hold for fields that the
// builders do not wire. For every public (or [SerializeField]) field of the project's components:
//   - as the engine's serializer leaves them: a null string is "", a null array empty, a null List new,
//     a null [Serializable] class of the game a new instance (e.g. LocalTime);
//   - art and widgets left unassigned get blank placeholders: an engine or NGUI component (UILabel,
//     UISprite, UITexture, UIFilledSprite, UIGrid, AudioSource, Animation...) on a blank child named
//     after the field, or a blank Texture2D/AudioClip/Material/AnimationClip.
// Not filled: GameObject and Transform references and the project's own components (links to other
// objects of the scene: the builders wire those, and the code tests some for null, e.g. "toturial"),
// [HideInInspector] object fields (the code sets those), and the web view (the code adds its own).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

#pragma warning disable SYSLIB0050 // NotSerialized: the field flag that [NonSerialized] sets

public static class Blank
{
	static readonly Assembly sGame = typeof(MyInfo).Assembly;

	public static void FillTree(GameObject root)
	{
		Fill(root);
		foreach (Transform c in root.transform) FillTree(c.gameObject);
	}

	/// <summary>Fills the unassigned fields of the project's components on this object.</summary>
	public static void Fill(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			if (mb.GetType().Assembly != sGame) continue;
			for (Type t = mb.GetType(); t != null && t.Assembly == sGame; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					object v = f.GetValue(mb);
					if (v != null && !(v is UnityEngine.Object && (UnityEngine.Object)v == null)) continue;
					object nv = Make(go, f);
					if (nv != null) f.SetValue(mb, nv);
				}
		}
	}

	static object Make(GameObject go, FieldInfo f)
	{
		Type t = f.FieldType;
		if (t == typeof(string)) return "";
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
		if (!typeof(UnityEngine.Object).IsAssignableFrom(t))
			return t.IsClass && !t.IsAbstract && t.Assembly == sGame && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
		if (f.IsDefined(typeof(HideInInspector), true) || t.Assembly == sGame || t == typeof(GameObject) || t == typeof(Transform) || t == typeof(WebViewObject)) return null;
		if (typeof(Component).IsAssignableFrom(t))
			return t.IsAbstract ? null : Child(go, f.Name).gameObject.AddComponent(t);
		if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
		asset.name = f.Name;
		return asset;
	}

	static Transform Child(GameObject go, string name)
	{
		GameObject c = new GameObject(name);
		c.transform.parent = go.transform;
		return c.transform;
	}
}

// The scenes that the code loads by name, built in code (the engine's scene files are not here): only
// the objects that the code finds by name, path or tag, the project's components that run there, and
// the references that the scene would wire in the inspector. Art is a blank placeholder (Blank.cs).
// One file per scene: Logo.cs (the first scene), FlashScene.cs, HomeScene.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The first scene (LogoPanel); its name is not in the code.</summary>
	public const string First = "Logo";

	/// <summary>How long a panel's placeholder tween runs (NGUI's default).</summary>
	public const float TweenTime = 1f;

	static readonly Dictionary<string, GameObject> sMade = new Dictionary<string, GameObject>();
	static readonly List<GameObject> sPrefabs = new List<GameObject>();

	/// <summary>EngineHost.SceneBuilder: called with the level name when a level loads (Awake is held
	/// back until the build is over, so every reference is wired first).</summary>
	public static void Build(string level)
	{
		sMade.Clear();
		sPrefabs.Clear();
		switch (level)
		{
		case First: Logo(); break;
		case "FlashScene": FlashScene(); break;
		case "HomeScene": HomeScene(); break;
		case "PlayStage": PlayStage(); break;
		case "Tutorial": Tutorial(); break;
		default: Debug.LogWarning("The host does not build level " + level + " yet: it is empty."); break;
		}
		foreach (GameObject go in sMade.Values) Blank.Fill(go);
		foreach (GameObject go in sPrefabs) Blank.FillTree(go);
	}

	// ------------------------------------------------------------------ helpers
	/// <summary>The object at PATH ("A/B/C") made in this build, its parents made as needed, with these
	/// components added (once each).</summary>
	static GameObject Obj(string path, params Type[] components)
	{
		GameObject go;
		if (!sMade.TryGetValue(path, out go))
		{
			int cut = path.LastIndexOf('/');
			go = new GameObject(cut < 0 ? path : path.Substring(cut + 1));
			if (cut >= 0) go.transform.parent = Obj(path.Substring(0, cut)).transform;
			sMade[path] = go;
		}
		foreach (Type t in components) if (go.GetComponent(t) == null) go.AddComponent(t);
		return go;
	}

	static T Get<T>(string path) where T : Component { return Obj(path, typeof(T)).GetComponent<T>(); }

	/// <summary>A tappable object (a collider for the UI camera's ray) with these components.</summary>
	static GameObject Button(string path, params Type[] components)
	{
		GameObject go = Obj(path, components);
		if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>A label at PATH (with an Animation when the code plays one on it).</summary>
	static UILabel Label(string path, string text = "", bool animated = false)
	{
		UILabel l = Get<UILabel>(path);
		l.text = text;
		if (animated) Obj(path, typeof(Animation));
		return l;
	}

	/// <summary>A TweenPosition (still until played) and the UIButtonTween that plays it, telling
	/// RECEIVER with CALL when it ends.</summary>
	static UIButtonTween Tween(GameObject go, GameObject receiver, string call, float time = TweenTime)
	{
		TweenPosition tp = go.AddComponent<TweenPosition>();
		tp.duration = time;
		tp.enabled = false;
		UIButtonTween bt = go.AddComponent<UIButtonTween>();
		bt.eventReceiver = receiver;
		bt.callWhenFinished = call;
		return bt;
	}

	/// <summary>A UIState window: PanelInfo with its ID (it hides the window until opened) and the in/out
	/// tween that ends in OnAnimationEnd.</summary>
	static GameObject Panel(string parentPath, string name, EUIPanel id, params Type[] components)
	{
		GameObject go = Obj(parentPath + "/" + name, components);
		go.AddComponent<PanelInfo>().panelID = id;
		Tween(go, go, "OnAnimationEnd").playDirection = AnimationOrTween.Direction.Toggle;
		return go;
	}

	/// <summary>A UIState window with no PanelInfo: it stays active when closed, out of view (its tween
	/// slides it in and back), so that buttons of other screens can message it (the shops' OpenPanel).</summary>
	static GameObject Window(string parentPath, string name, params Type[] components)
	{
		GameObject go = Obj(parentPath + "/" + name, components);
		Tween(go, go, "OnAnimationEnd").playDirection = AnimationOrTween.Direction.Toggle;
		go.GetComponent<TweenPosition>().from = go.transform.localPosition = new Vector3(0, 800, 0);
		return go;
	}

	/// <summary>A UIState popup (Anchor/Popup): no PanelInfo, it stays active (it takes SetMsg and the
	/// like before it opens) and waits out of view at the start of its slide-in tween; UIState moves it
	/// back there when it closes.</summary>
	static GameObject PopupPanel(string name, params Type[] components)
	{
		GameObject go = Obj("Anchor/Popup/" + name, components);
		Tween(go, null, null);
		go.GetComponent<TweenPosition>().from = new Vector3(0, 800, 0);
		go.transform.localPosition = new Vector3(0, 800, 0);
		return go;
	}

	/// <summary>A body that meets others by trigger (its SphereCollider and Rigidbody already added): tagged
	/// (unless TAG is null), a trigger sphere of RADIUS, kinematic (moved by its script, not by gravity).</summary>
	static void Body(GameObject go, string tag, float radius = 0.5f)
	{
		if (tag != null) go.tag = tag;
		SphereCollider c = go.GetComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = radius;
		go.GetComponent<Rigidbody>().isKinematic = true;
	}

	/// <summary>A prefab template (never in the scene) with these components; children via Child.</summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = EngineHost.NewPrefab(name);
		foreach (Type t in components) go.AddComponent(t);
		sPrefabs.Add(go);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		Transform t = parent.transform.Find(name);
		GameObject go = t != null ? t.gameObject : new GameObject(name);
		if (t == null) go.transform.parent = parent.transform;
		foreach (Type c in components) if (go.GetComponent(c) == null) go.AddComponent(c);
		return go;
	}
}

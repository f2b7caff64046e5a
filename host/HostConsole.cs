// The command interpreter of the start (host/Program.cs); the tests drive the game with the same
// commands. It only delivers input, runs frames and reads what the objects show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class HostConsole
{
	public const float Frame = 1f / 30f;
	public const string Help =
@"frames N            run N frames of 1/30 s
wait SECONDS        run frames for that long
click PATH          tap the object at PATH, a name or a path A/B/C as GameObject.Find takes it
                    (OnPress true, OnPress false, OnClick, as NGUI's UI camera), then one frame;
                    PATH#N: the Nth (from 1) active object there, in show's order (rows of a prefab)
key NAME            a key (KeyCode name, e.g. Escape; back = Escape) down for one frame
touch X Y           a tap at screen point X Y (touch and mouse button 0), down one frame, up the next
drag X1 Y1 X2 Y2 [N]  touch down at 1, moved to 2 over N frames (default 10), up
mouse X Y [down|up] move the mouse, optionally pressing or releasing button 0, then one frame
show [PATH]         the visible UI (UI state and open panels), or the active objects under PATH
scene               the loaded level
log on|off          print Debug.Log lines (errors are always printed)
quit                end (OnApplicationQuit, objects destroyed: progress saved)
help                this list
";

	public bool Quit;
	public bool LogOn;
	bool mDown;
	readonly StringBuilder mOut = new StringBuilder();

	/// <summary>Sets the data folder and the scene builder, and loads the first scene.</summary>
	public HostConsole(string dataFolder)
	{
		EngineHost.SetDataFolder(dataFolder);
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.LogWriter = new Sink(this);
		EngineHost.LoadLevel(Scenes.First);
	}

	/// <summary>What was printed since the last call (the log sink and command output).</summary>
	public string TakeOutput()
	{
		string s = mOut.ToString();
		mOut.Clear();
		return s;
	}

	/// <summary>Runs one command line and returns what it printed.</summary>
	public string Run(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return TakeOutput();
		try { Command(a[0].ToLowerInvariant(), a); }
		catch (FormatException) { Print("bad number in: " + line); }
		catch (IndexOutOfRangeException) { Print("missing argument in: " + line + " (help lists the commands)"); }
		return TakeOutput();
	}

	void Command(string cmd, string[] a)
	{
		switch (cmd)
		{
		case "help": mOut.Append(Help); break;
		case "frames": Frames(Int(a[1])); break;
		case "wait": Frames((int)Math.Ceiling(Num(a[1]) / Frame - 1e-3)); break;
		case "click": Click(string.Join(" ", a, 1, a.Length - 1)); break;
		case "key": Key(a[1]); break;
		case "touch": Tap(new Vector2(Num(a[1]), Num(a[2]))); break;
		case "drag": Drag(new Vector2(Num(a[1]), Num(a[2])), new Vector2(Num(a[3]), Num(a[4])), a.Length > 5 ? Int(a[5]) : 10); break;
		case "mouse":
			Vector3 p = new Vector3(Num(a[1]), Num(a[2]), 0f);
			if (a.Length > 3) Input.SetMouse(0, a[3] == "down", p); else Input.SetMousePosition(p);
			Frames(1);
			break;
		case "show": Show(a.Length > 1 ? string.Join(" ", a, 1, a.Length - 1) : null); break;
		case "scene": Print(Application.loadedLevelName); break;
		case "log": LogOn = a.Length > 1 ? a[1] == "on" : !LogOn; Print("log " + (LogOn ? "on" : "off")); break;
		case "quit": case "exit": Shutdown(); break;
		default: Print("unknown command: " + cmd + " (help lists the commands)"); break;
		}
	}

	static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	void Print(string s) { mOut.Append(s).Append('\n'); }

	int mURLs;

	/// <summary>Runs frames, printing the URLs the game opened; stops when the game asked to quit.</summary>
	public void Frames(int n)
	{
		for (int i = 0; i < n && !Quit; i++)
		{
			EngineHost.Step(Frame);
			// Online, the game server's replies take real time: frames keep pace with the clock.
			if (MyInfo.gUseNetwork) System.Threading.Thread.Sleep((int)(Frame * 1000));
			while (mURLs < EngineHost.OpenedURLs.Count) Print("(the game called Application.OpenURL " + EngineHost.OpenedURLs[mURLs++] + ")");
			if (EngineHost.QuitRequested) { Print("(the game called Application.Quit)"); Shutdown(); }
		}
	}

	/// <summary>A tap on the object, as NGUI's UI camera delivers it, then one frame. Only an active object whose collider (if it has one) is on can be hit.</summary>
	public void Click(string path)
	{
		GameObject go = path.Length == 0 ? null : Find(path);
		if (go == null) { Print(path.Length == 0 ? "click what? (a name or a path A/B/C)" : "no active object " + path); return; }
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) { Print(path + " does not take taps now (its collider is off)"); return; }
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Frames(1);
	}

	public void Key(string name)
	{
		KeyCode k;
		if (name.Equals("back", StringComparison.OrdinalIgnoreCase)) k = KeyCode.Escape;
		else if (!Enum.TryParse(name, true, out k)) { Print("no key " + name); return; }
		Input.PressKey(k);
		Frames(1);
	}

	void Tap(Vector2 p)
	{
		Input.SetTouches(new Touch(0, p, Vector2.zero, TouchPhase.Began));
		Input.SetMouse(0, true, p);
		Frames(1);
		Input.SetTouches(new Touch(0, p, Vector2.zero, TouchPhase.Ended));
		Input.SetMouse(0, false, p);
		Frames(1);
	}

	void Drag(Vector2 from, Vector2 to, int n)
	{
		Input.SetTouches(new Touch(0, from, Vector2.zero, TouchPhase.Began));
		Input.SetMouse(0, true, from);
		Frames(1);
		Vector2 last = from;
		for (int i = 1; i <= n && !Quit; i++)
		{
			Vector2 p = from + (to - from) * ((float)i / n);
			Input.SetTouches(new Touch(0, p, p - last, TouchPhase.Moved));
			Input.SetMouse(0, true, p);
			last = p;
			Frames(1);
		}
		Input.SetTouches(new Touch(0, to, Vector2.zero, TouchPhase.Ended));
		Input.SetMouse(0, false, to);
		Frames(1);
	}

	// ------------------------------------------------------------------ show
	/// <summary>The active objects under PATH; without a path the UI state and the panels that are On or
	/// Popup, then other windows that are up, or every active object where the scene has no UI state.</summary>
	public void Show(string path)
	{
		if (path != null)
		{
			GameObject go = Find(path);
			if (go == null) Print("no active object " + path);
			else Tree(go.transform, 0, true);
			return;
		}
		UIState ui = UIControl.UIScript;
		if (ui == null || !ui.gameObject.activeInHierarchy)
		{
			int before = mOut.Length;
			List<string> names = new List<string>();
			foreach (GameObject root in Roots())
				if (root.activeInHierarchy) { Tree(root.transform, 0, false); names.Add(root.name); }
			if (mOut.Length == before) Print("(no labels or sprites) objects: " + string.Join(", ", names));
			return;
		}
		Print("state " + ui.g_UIState + ", login " + HomeSceneMain.loginState);
		HashSet<GameObject> shown = new HashSet<GameObject>();
		for (int i = 0; i < ui.gUIPanelInfo.Length; i++)
		{
			GameObject go = ui.GetPanelIDToPanelObj(i);
			EUIPanelState st = ui.gUIPanelInfo[i].mState;
			if (go == null || (st != EUIPanelState.eUIPS_On && st != EUIPanelState.eUIPS_Popup)) continue;
			shown.Add(go);
			Print(go.name + (st == EUIPanelState.eUIPS_Popup ? " (popup)" : ""));
			foreach (Transform c in go.transform) Tree(c, 1, false);
		}
		// active windows without a PanelInfo, whose showing UIState does not track (the mission board,
		// the daily gift)
		GameObject anchor = GameObject.Find("/Anchor");
		if (anchor == null) return;
		foreach (Transform g in anchor.transform)
			foreach (Transform w in g)
				if (w.gameObject.activeInHierarchy && w.GetComponent<PanelInfo>() == null && !shown.Contains(w.gameObject) && !OutOfView(w))
				{
					bool leaf;
					string block = Node(w, 0, false, out leaf);
					if (block.Length > 0) mOut.Append(block.Insert(block.IndexOf('\n'), " (window)"));
				}
	}

	/// <summary>A closed window waits at its slide-in tween's start.</summary>
	static bool OutOfView(Transform w)
	{
		TweenPosition tp = w.GetComponent<TweenPosition>();
		return tp != null && w.localPosition == tp.from && tp.from != tp.to;
	}

	/// <summary>GameObject.Find; PATH#N the Nth active object at PATH in hierarchy order.</summary>
	static GameObject Find(string path)
	{
		int cut = path.LastIndexOf('#'), n;
		if (cut < 0 || !int.TryParse(path.Substring(cut + 1), out n)) return GameObject.Find(path);
		string[] parts = path.Substring(0, cut).Trim('/').Split('/');
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject root in Roots()) Match(root.transform, parts, found);
		return n >= 1 && n <= found.Count ? found[n - 1] : null;
	}

	static void Match(Transform t, string[] parts, List<GameObject> found)
	{
		if (!t.gameObject.activeInHierarchy) return;
		Transform p = t;
		int i = parts.Length - 1;
		while (i >= 0 && p != null && p.name == parts[i]) { p = p.parent; i--; }
		if (i < 0) found.Add(t.gameObject);
		foreach (Transform c in t) Match(c, parts, found);
	}

	static List<GameObject> Roots()
	{
		List<GameObject> r = new List<GameObject>();
		foreach (GameObject go in EngineHost.AllObjects) if (go.transform.parent == null) r.Add(go);
		return r;
	}

	/// <summary>Prints an object if it shows something (an enabled label or sprite), takes taps, or has such
	/// objects below it (ALL: every active object): indented names, "text", &lt;sprite&gt;, [x]/[ ] for
	/// checkboxes, * when tappable; children with nothing below them follow on their parent's line after |.
	/// Objects slid out of view are left out, unless ALL.</summary>
	void Tree(Transform t, int depth, bool all)
	{
		bool leaf;
		mOut.Append(Node(t, depth, all, out leaf));
	}

	static string Node(Transform t, int depth, bool all, out bool leaf)
	{
		leaf = true;
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy || (!all && OffScreen(go))) return "";
		StringBuilder line = new StringBuilder().Append(' ', depth * 2).Append(go.name).Append(Describe(go));
		StringBuilder below = new StringBuilder();
		foreach (Transform c in t)
		{
			bool cleaf;
			string block = Node(c, depth + 1, all, out cleaf);
			if (block.Length == 0) continue;
			leaf = false;
			if (cleaf && !all) line.Append(" |").Append(block.Substring(depth * 2 + 1).TrimEnd('\n'));
			else below.Append(block);
		}
		if (!all && leaf && Describe(go).Length == 0) return "";
		return line.Append('\n').Append(below).ToString();
	}

	/// <summary>Slid out: at the start of its slide-in tween (a button that slides in with its panel).</summary>
	static bool OffScreen(GameObject go)
	{
		TweenPosition tp = go.GetComponent<TweenPosition>();
		return tp != null && tp.from != tp.to && go.transform.localPosition == tp.from;
	}

	static string Describe(GameObject go)
	{
		StringBuilder sb = new StringBuilder();
		UILabel l = go.GetComponent<UILabel>();
		if (l != null && l.enabled && l.text.Length > 0) sb.Append(" \"").Append(l.text.Replace("\n", "\\n")).Append('"');
		UISprite s = go.GetComponent<UISprite>();
		if (s != null && s.enabled && !string.IsNullOrEmpty(s.spriteName)) sb.Append(" <").Append(s.spriteName).Append('>');
		UICheckbox cb = go.GetComponent<UICheckbox>();
		if (cb != null) sb.Append(cb.isChecked ? " [x]" : " [ ]");
		WebViewObject w = go.GetComponent<WebViewObject>();
		if (w != null && w.visible) sb.Append(" (web view ").Append(w.url).Append(')');
		Collider c = go.GetComponent<Collider>();
		if (c != null && c.enabled) sb.Append(" *");
		return sb.ToString();
	}

	// ------------------------------------------------------------------ end
	/// <summary>The end of the program, as the engine ends a game: OnApplicationQuit, every object
	/// destroyed (OnDisable, OnDestroy: FileManager saves there), PlayerPrefs saved.</summary>
	public void Shutdown()
	{
		if (mDown) return;
		mDown = Quit = true;
		foreach (GameObject go in Roots()) go.BroadcastMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		foreach (GameObject go in Roots()) UnityEngine.Object.DestroyImmediate(go);
		PlayerPrefs.Save();
	}

	/// <summary>Debug output: errors always (first lines), the rest when the log is on.</summary>
	sealed class Sink : TextWriter
	{
		readonly HostConsole mCon;
		public Sink(HostConsole con) { mCon = con; }
		public override Encoding Encoding { get { return Encoding.UTF8; } }
		public override void Write(char value) { mCon.mOut.Append(value); }
		public override void WriteLine(string s)
		{
			if (s == null) return;
			if (s.StartsWith("[Error] "))
			{
				if (!mCon.LogOn)
				{
					string[] lines = s.Split('\n');
					s = lines[0];
					foreach (string x in lines) if (x.TrimStart().StartsWith("at ")) { s += "\n    " + x.Trim(); break; }
				}
				mCon.mOut.Append("! ").Append(s.Substring(8)).Append('\n');
			}
			else if (mCon.LogOn) mCon.mOut.Append(s).Append('\n');
		}
	}
}

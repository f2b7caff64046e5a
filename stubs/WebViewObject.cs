// Stand-in for the web-view plugin's WebViewObject (a native browser view laid over the game),
// written for this project to run headless. There is no browser and nothing is fetched: it keeps
// the URL, margins, visibility and the scripts it was asked to run, for the host and tests to read.
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	/// <summary>Would receive messages from the page's scripts; no page runs here.</summary>
	public System.Action<string> callback;
	public bool initialized;
	public string url;
	public int marginLeft, marginTop, marginRight, marginBottom;
	public bool visible;
	public List<string> evaluatedJS = new List<string>();

	public void Init(System.Action<string> cb)
	{
		callback = cb;
		initialized = true;
	}

	public void LoadURL(string url)
	{
		this.url = url;
	}

	public void EvaluateJS(string js)
	{
		evaluatedJS.Add(js);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left; marginTop = top; marginRight = right; marginBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		visible = v;
	}
}

/*
 * Shows a bundled HTML terms page in a native web view placed over a UI anchor. OnFadeIn creates
 * the view hidden, loads the left or right page and injects click-reporting script. Update waits
 * for the anchor's position to change, then on a later frame turns it into screen margins and
 * shows the view. DestroyWebView removes the component and stops Update.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StipulationPanelWebView : MonoBehaviour
{
	
	public Camera uiCamera = null;
	public WebViewObject webViewObject = null;
	public string url = null;
	public EStipulationPosition stipulationPos = EStipulationPosition.eSP_Left;
	public Vector3 localPos;
	public Vector3 screenPos;
	public float screenWidth = 0.0f;
	public float screenHeight = 0.0f;
	public float applyViewWidth = 0.0f;
	public float applyViewHeight = 0.0f;
	public float stdViewWidth = 0.0f;
	public float stdViewHeight = 0.0f;
	public bool showWebView = false;
	
	public void Awake ()
	{
		// Reference view size in pixels on an 800×480 screen; Update scales it to the real screen.
		stdViewWidth = 282;
		stdViewHeight = 240;
		
		showWebView = false;
	}
	
	public void OnFadeIn()
	{
		// A new WebViewObject is added on every fade-in; DestroyWebView is what removes it.
		webViewObject = gameObject.AddComponent<WebViewObject>();
		webViewObject.Init(null);
		
		// Any other position value loads no page.
		if(EStipulationPosition.eSP_Left == stipulationPos)
			webViewObject.LoadURL("file:///android_asset/" + "leftstipulation.html");
		else if(EStipulationPosition.eSP_Right == stipulationPos)
			webViewObject.LoadURL("file:///android_asset/" + "rightstipulation.html");
		
		// Kept hidden until Update has computed its margins.
		webViewObject.SetVisibility(false);
	
	
		// On macOS and iOS players this defines window.Unity.call, which passes a message by
		// loading a temporary iframe with a unity: URL; the click handler below relies on it.
		switch (Application.platform)
		{
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.IPhonePlayer:
			webViewObject.EvaluateJS(
				"window.addEventListener('load', function() {"
				+ "\twindow.Unity = {"
				+ "\t\tcall:function(msg) {"
				+ "\t\t\tvar iframe = document.createElement('IFRAME');"
				+ "\t\t\tiframe.setAttribute('src', 'unity:' + msg);"
				+ "\t\t\tdocument.documentElement.appendChild(iframe);"
				+ "\t\t\tiframe.parentNode.removeChild(iframe);"
				+ "\t\t\tiframe = null;"
				+ "\t\t}"
				+ "\t}"
				+ "}, false);");
			break;
		}

		// On every platform, each click on the loaded page calls Unity.call with "clicked".
		webViewObject.EvaluateJS (
				"window.addEventListener('load', function() {"
				+ "\twindow.addEventListener('click', function() {"
				+ "\t\tUnity.call('clicked');"
				+ "\t}, false);"
				+ "}, false);");
	
	}
	
	public void OnFadeOut(){}
	
	public void DestroyWebView()
	{
		Destroy(gameObject.GetComponent<WebViewObject>());
		webViewObject = null;
	}
	public void Update()
	{
		if(null == webViewObject) return;
		
		// A changed position only records the new spot and arms showWebView; margins are applied
		// on the next frame in which the position holds still.
		if(localPos != transform.position)
		{
			localPos = transform.position;
			showWebView = true;
			return;
		}	
		
		if(false == showWebView) return;
		showWebView = false;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		// Scales the reference size to the screen, so on 1600×960 the view becomes 564×480.
		applyViewWidth = stdViewWidth * (screenWidth/800);
		applyViewHeight = stdViewHeight * (screenHeight/480);
		
		screenPos = uiCamera.WorldToScreenPoint(localPos);
		// Screen points count y from the bottom while the web view margins count from the top, so
		// y is flipped.
		screenPos.y = Screen.height-screenPos.y;
		
		// These become the view's right and bottom edges in screen pixels, which the margins below
		// subtract from the screen size.
		applyViewWidth = screenPos.x + applyViewWidth;
		applyViewHeight = screenPos.y + applyViewHeight;
		
		// Margins are left, top, right, bottom: at 1600×960 with the anchor at (100,200), the
		// right margin is 1600−664−1 = 935 and the bottom margin is 960−680−1 = 279.
		webViewObject.SetMargins((int)screenPos.x, (int)screenPos.y, (int)(screenWidth - applyViewWidth-1), (int)(screenHeight - applyViewHeight-1));
		webViewObject.SetVisibility(true);
	}
}

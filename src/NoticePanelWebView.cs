/*
 * Overlays a native web view on a notice panel and keeps it hidden until the panel stops moving.
 * OnFadeIn creates the WebViewObject, loads url and installs script hooks. Update then waits for a
 * frame where the transform has not moved since the last one, sizes the view from an 800 by 480
 * reference and shows it. DestroyWebView removes the component, which also stops Update.
 */
using UnityEngine;

[System.Serializable]
public class NoticePanelWebView : MonoBehaviour {

	public Camera		uiCamera;
	// 웹 객체 
	public WebViewObject	webViewObject;
 	public string			url;
 	public Vector3   		localPos;
 	public Vector3   		screenPos;
 	public float 			screenWidth;	
 	public float 			screenHeight;	
 	public float 			applyViewWidth;	
 	public float 			applyViewHeight;	
	
 	public float 			stdViewWidth;	
	public float 			stdViewHeight;	
	public bool				showWebView;
 	
  	public virtual void Awake()
    {
		stdViewWidth		= 574;
		stdViewHeight		= 300;
		showWebView			= false;
		
        url			= "http://www.baidu.com";
    }
	public virtual void OnFadeIn()
	{
		webViewObject	= gameObject.AddComponent<WebViewObject>();
        webViewObject.Init(null);
        webViewObject.LoadURL(url);
		// The view stays hidden until Update has positioned it.
		webViewObject.SetVisibility(false);
		
		switch(Application.platform)
		{
			case RuntimePlatform.OSXEditor :
			case RuntimePlatform.OSXPlayer :
			case RuntimePlatform.IPhonePlayer :
				{
					// On these Apple platforms, a Unity.call helper is defined that signals the
					// app by briefly inserting an iframe with a unity: source; the click hook
					// below relies on it.
					webViewObject.EvaluateJS(
							  "window.addEventListener('load', function() {"
							+ "	window.Unity = {"
							+ "		call:function(msg) {"
							+ "			var iframe = document.createElement('IFRAME');"
							+ "			iframe.setAttribute('src', 'unity:' + msg);"
							+ "			document.documentElement.appendChild(iframe);"
							+ "			iframe.parentNode.removeChild(iframe);"
							+ "			iframe = null;"
							+ "		}"
							+ "	}"
							+ "}, false);");
				}
				break;
		}
		
		
		webViewObject.EvaluateJS(
			  "window.addEventListener('load', function() {"
			+ "	window.addEventListener('click', function() {"
			+ "		Unity.call('clicked');"
			+ "	}, false);"
			+ "}, false);");
		
	}
	
	public virtual void DestroyWebView()
	{
		Destroy( GetComponent<WebViewObject>() );
		webViewObject	= null;
	}

    public virtual void Update()
    {
        if(null != webViewObject)
        {
            // Any movement, such as a tween, re-arms showWebView; the view is placed on the first
            // still frame after it.
            if(localPos != gameObject.transform.position)
            {
                localPos        = gameObject.transform.position;
                showWebView    = true;
            }
            else
            {
                if(showWebView == true)
                {
                    showWebView    = false;

                    screenWidth 	= (float)Screen.width;
                    screenHeight 	= (float)Screen.height;

                    // Example: on a 1600 by 960 screen the view becomes 1148 by 600. If the panel
                    // sits at screen point (100, 50) measured from the top, the margins are 100
                    // left, 50 top, 1600 - 1248 - 1 = 351 right and 960 - 650 - 1 = 309 bottom.
                    applyViewWidth	= stdViewWidth  * (screenWidth / 800);
                    applyViewHeight	= stdViewHeight * (screenHeight / 480);

                   	screenPos		= uiCamera.WorldToScreenPoint(localPos);
                    // Unity screen coordinates start at the bottom, while the margins are measured
                    // from the top.
                    screenPos.y		= Screen.height - screenPos.y;

                    applyViewWidth += screenPos.x;
                    applyViewHeight += screenPos.y;

                    webViewObject.SetMargins((int)screenPos.x ,(int)screenPos.y , (int)(screenWidth - applyViewWidth -1), (int)(screenHeight - applyViewHeight -1));
                    
                    webViewObject.SetVisibility(true);
                }
            }
        }
    }
	
}

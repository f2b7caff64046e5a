/*
 * Shows or hides two edge indicators each frame from a UIScrollBar's scrollValue. At 0 the left
 * object is hidden, at 1 the right one is hidden, and anywhere in between both are shown. The two
 * flags remember the last state set, so SetActive runs only on a change.
 */
using UnityEngine;

[System.Serializable]
public class ScrollBtnDisplay : MonoBehaviour
{
	// 오브젝트 지정할 것...
	public GameObject leftDisplayObj;
	public GameObject rightDisplayObj;
	
	[HideInInspector]public UIScrollBar scrollScript;		
	
	[HideInInspector]public bool bLeftObjActive;
	[HideInInspector]public bool bRightObjActive;
	
	
	// Use this for initialization
	public virtual void Awake()
	{
		// Both flags start true, to match indicators that begin active.
		bLeftObjActive = true;
		bRightObjActive = true;
	}
	public virtual void Start() 
	{
		scrollScript = (UIScrollBar)GetComponent<UIScrollBar>();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{		
		// 2 btn
		if(scrollScript.scrollValue == 0)
		{
			if(bLeftObjActive)
			{
				bLeftObjActive = false;								
				leftDisplayObj.SetActive(false);
			}
		}
		else if(1 == scrollScript.scrollValue)
		{
			if(bRightObjActive)
			{
				bRightObjActive = false;				
				rightDisplayObj.SetActive(false);				
			}			
		}
		else
		{
			if(!bLeftObjActive)
			{
				bLeftObjActive = true;				
				leftDisplayObj.SetActive(true);
			}
			
			if(!bRightObjActive)
			{
				bRightObjActive = true;								
				rightDisplayObj.SetActive(true);				
			}			
		}				
	}
}

/*
 * Turns pulls past the end of a list into messages. While the scroll bar sits at its end, each
 * frame measures how far the list has moved since arrival and steps a small state machine, sending
 * targetObj a message on each change of state.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RankListScrollBar : MonoBehaviour {
	
	public GameObject targetObj;
	public UIScrollBar uiScrollBar;
    
	[HideInInspector]
	public EScrollBarState scrollBarState;
	
	public GameObject listObj;
	
	public float localScrollBarSize;
	
	public RankListScrollBar()
	{
		scrollBarState=EScrollBarState.eSBS_None;
	}
	
	void Awake()
	{
		uiScrollBar=this.GetComponent<UIScrollBar>();
	}
	
	void Update()
	{
		if(1<=uiScrollBar.scrollValue)
		{
			// A baseline of 0 counts as unset, so the first frame at the end records the list's y.
			if(0==localScrollBarSize)
			{
				localScrollBarSize=listObj.transform.localPosition.y;
			}
			
			// Example: with a baseline of -300 and the list at -390, the distance is 90, which is
			// past 80, so the update-ready state is entered and its message is sent once.
			if(Math.Abs(listObj.transform.localPosition.y-localScrollBarSize)>80)
			{
				if(!EScrollBarState.eSBS_BottomToTopUpdateReady.Equals(scrollBarState))
				{
					scrollBarState=EScrollBarState.eSBS_BottomToTopUpdateReady;
					targetObj.SendMessage("OnBottomToTopUpdateReady",SendMessageOptions.DontRequireReceiver);
				}
			}
			else if(Math.Abs(listObj.transform.localPosition.y-localScrollBarSize)>50)
			{				
				if(!EScrollBarState.eSBS_BottomToTopUpdateReady.Equals(scrollBarState) &&
					!EScrollBarState.eSBS_BottomToTopDrag.Equals(scrollBarState))
				{
					scrollBarState=EScrollBarState.eSBS_BottomToTopDrag;
					targetObj.SendMessage("OnBottomToTopDrag",SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				// Back within 50 units, any state other than None sends its drop or update message
				// and returns to None.
				if(!EScrollBarState.eSBS_None.Equals(scrollBarState))
				{
					if(EScrollBarState.eSBS_TopToBottomDrag.Equals(scrollBarState))
					{
						scrollBarState=EScrollBarState.eSBS_None;
						targetObj.SendMessage("OnTopToBottomDrop",SendMessageOptions.DontRequireReceiver);
					}
					else if(EScrollBarState.eSBS_TopToBottomUpdateReady.Equals(scrollBarState))
					{
						scrollBarState=EScrollBarState.eSBS_None;
						targetObj.SendMessage("OnTopToBottomUpdate",SendMessageOptions.DontRequireReceiver);
					}
					else if(EScrollBarState.eSBS_BottomToTopDrag.Equals(scrollBarState))
					{
						scrollBarState=EScrollBarState.eSBS_None;
						targetObj.SendMessage("OnBottomToTopDrop",SendMessageOptions.DontRequireReceiver);
					}
					else if(EScrollBarState.eSBS_BottomToTopUpdateReady.Equals(scrollBarState))
					{
						targetObj.SendMessage("OnBottomToTopUpdate",SendMessageOptions.DontRequireReceiver);
					}
					scrollBarState=EScrollBarState.eSBS_None;
				}
			}
		}
		else
		{
			// Leaving the end clears the baseline, so the next arrival records a fresh one.
			localScrollBarSize=0;
		}
	}
}

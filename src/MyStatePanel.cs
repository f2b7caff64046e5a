/*
 * Drives the state panel's friend and item buttons and relays fade and level-up messages to the
 * objects in notifyMsgToChildrenObj. Fade-in, fade-out and the Update poll play each button's
 * UIButtonTween, and the showItemBtn and showFriendBtn flags record which group was last faded in.
 * Update fades the item buttons in only while the UI state is the item shop, and fades them out
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class MyStatePanel : MonoBehaviour  
{  
	public GameObject[]	friendBtnObjList;
	public GameObject[]	itemBtnObjList;
	
	/// <summary>
	/// Indexed like the equipped-friend slots: entry i receives the messages for slot i.
	/// </summary>
	public GameObject[]	notifyMsgToChildrenObj;
	
	public bool		showItemBtn;	
	public bool		showFriendBtn;
	
	public new void Awake() 
	{
		showItemBtn	= false;
		showFriendBtn= false;
	}
		
	/// <summary>
	/// Finds the first slot whose equipped type equals type and forwards the message only to that
	/// slot's child; if no slot holds the type, nothing is sent.
	/// </summary>
	public new void OnFriendLevelUp( int type)
	{				
		for( int i=0; i < MyInfo.gFriendInventory.mEquipedFriendType.Length; i++)
		{
			if( type == MyInfo.gFriendInventory.mEquipedFriendType[i])
			{
				notifyMsgToChildrenObj[ i].SendMessage( "OnFriendLevelUp", type, SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
	}
	
	/// <summary>
	/// Snaps every button that has a TweenPosition to that tween's from point, one axis at a time,
	/// so the net result is transform.position equal to pos.from; buttons without the component are
	/// left where they are.
	/// </summary>
	public new void OnInitPanel()
	{
		TweenPosition pos = null;
		for( int i=0; i < friendBtnObjList.Length; i++)
		{
			pos	= (TweenPosition) friendBtnObjList[i].GetComponent(typeof(TweenPosition));
			if( null != pos)
			{
				friendBtnObjList[i].transform.position =
				new Vector3( pos.from.x, friendBtnObjList[i].transform.position.y, friendBtnObjList[i].transform.position.z);
				friendBtnObjList[i].transform.position =
				new Vector3( friendBtnObjList[i].transform.position.x, pos.from.y, friendBtnObjList[i].transform.position.z);
				friendBtnObjList[i].transform.position =
				new Vector3( friendBtnObjList[i].transform.position.x, friendBtnObjList[i].transform.position.y, pos.from.z);
			}
		}
		
		for( int i=0; i < itemBtnObjList.Length; i++)
		{
			pos	= (TweenPosition) itemBtnObjList[i].GetComponent(typeof(TweenPosition));
			if( null != pos)
			{
				itemBtnObjList[i].transform.position =
				new Vector3( pos.from.x, itemBtnObjList[i].transform.position.y, itemBtnObjList[i].transform.position.z);
				itemBtnObjList[i].transform.position =
				new Vector3( itemBtnObjList[i].transform.position.x, pos.from.y, itemBtnObjList[i].transform.position.z);
				itemBtnObjList[i].transform.position =
				new Vector3( itemBtnObjList[i].transform.position.x, itemBtnObjList[i].transform.position.y, pos.from.z);
			}
		}		
	}
	
	/// <summary>
	/// Fades in the friend buttons only; the item buttons are handled by Update according to the UI
	/// state.
	/// </summary>
	public new void OnFadeIn()
	{
		OnFadeInFriendBtn();
		
		for( int i=0; i < notifyMsgToChildrenObj.Length; i++)
			notifyMsgToChildrenObj[i].SendMessage( "OnFadeIn", SendMessageOptions.DontRequireReceiver);	
	}
	
	public new void OnFadeInFriendBtn()
	{
		UIButtonTween uiButtonTween	= null;
		
		for( int i=0; i < friendBtnObjList.Length; i++)
		{
			uiButtonTween	= (UIButtonTween)friendBtnObjList[i].GetComponent(typeof(UIButtonTween));
			// If any button lacks a UIButtonTween, the method returns before the remaining buttons
			// and leaves showFriendBtn unchanged.
			if( uiButtonTween ==  null) return;			
			
			uiButtonTween.Play( true);		
		}		
		showFriendBtn	= true;
	}
	
	public new void OnFadeInItemBtn()
	{
		UIButtonTween uiButtonTween	= null;
		
		for( int i=0; i < itemBtnObjList.Length; i++)
		{
			uiButtonTween	= (UIButtonTween)itemBtnObjList[i].GetComponent(typeof(UIButtonTween));
			// Returning early here leaves showItemBtn false, so Update calls this method again on
			// its next unskipped frame.
			if( uiButtonTween ==  null) return;			
			
			uiButtonTween.Play( true);		
		}		
		showItemBtn	= true;
	}
	
	public new void OnFadeOutFriendBtn()
	{
		UIButtonTween uiButtonTween	= null;
		
		for( int i=0; i < friendBtnObjList.Length; i++)
		{
			uiButtonTween	= (UIButtonTween)friendBtnObjList[i].GetComponent(typeof(UIButtonTween));
			if( uiButtonTween ==  null) return;			
			
			uiButtonTween.Play( true);		
		}		
		showFriendBtn	= false;
	}
	
	public new void OnFadeOutItemBtn()
	{
		UIButtonTween uiButtonTween	= null;
		
		for( int i=0; i < itemBtnObjList.Length; i++)
		{
			uiButtonTween	= (UIButtonTween)itemBtnObjList[i].GetComponent(typeof(UIButtonTween));
			if( uiButtonTween ==  null) return;			
			
			uiButtonTween.Play( true);		
		}		
		showItemBtn	= false;
	}
	
	/// <summary>
	/// Fades out both button groups before forwarding OnFadeOut to every child.
	/// </summary>
	public new void OnFadeOut()
	{
		OnFadeOutFriendBtn();
		OnFadeOutItemBtn();
		
		for( int i=0; i < notifyMsgToChildrenObj.Length; i++)
			notifyMsgToChildrenObj[i].SendMessage( "OnFadeOut", SendMessageOptions.DontRequireReceiver);	
	}
	
	public void Update ()
	{
		// UIControl.DoSkip(10) gates this poll, so the state check does not run on the frames it
		// skips.
		if( UIControl.DoSkip( 10)) return;
		if( EUIState.eUIS_ItemShop.Equals( UIControl.GetUIState()))
		{
			if( !showItemBtn)
				OnFadeInItemBtn();			
		}
		else
		{
			if( showItemBtn)
				OnFadeOutItemBtn();							
		}
	}
}

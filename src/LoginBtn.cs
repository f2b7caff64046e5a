/*
 * A click asks the platform bridge to log in. Login connects to the login server only while no
 * connection attempt is in progress, then marks one as started and stores the start time in whole
 * seconds. OnAnimationEnd enables the button's BoxCollider again.
 */
using UnityEngine;

[System.Serializable]
public class LoginBtn : MonoBehaviour
{
	public GameObject commonObj = null;
	public bool		bAsyncConnecting = false;
	public int 		startCheckTime = 0;
	
	public virtual void  Awake (  )  {
		
	}


	public virtual void  Start (  )  {
		
	}
	
	
	public virtual void  OnClick (  )  {
		MyInfo.gPlatformBridge.ReqLoginKakao();
		
	}
	public virtual void  Login (  )  {
		if (false == bAsyncConnecting)
		{
			Debug.Log( "Login" );
			
			MyInfo.gNetworkProxy.Connect(MyInfo.gLoginServerIP, MyInfo.gLoginServerPort);
			bAsyncConnecting = true;
			startCheckTime = (int)Time.time ;

		}
	}
	
	public virtual void  OnAnimationEnd (  )  {
		BoxCollider box = GetComponent("BoxCollider") as BoxCollider;
		if ( null != box )
		{
		   box.enabled = true;
		}
	}
}

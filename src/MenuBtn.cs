/*
 * A menu button that switches to its configured UI scene in normal game mode. If a panel object is
 * linked, it instead asks that panel to open with argument 0.
 */
using UnityEngine;

[System.Serializable]
public class MenuBtn : MonoBehaviour
{
	public EUIState state = EUIState.eUIS_None;
    public GameObject openPanelObj;

	virtual public void OnClick()
	{
		if( null == openPanelObj )
        {
            // Game mode is reset to normal only on the scene-switch path, not when a panel is
            // opened.
            MyInfo.gGameMode =eGameMode.eGM_Normal;
		    UIControl.OpenUIScene(state);
        }
        else
        {
            openPanelObj.SendMessage("OpenPanelParam",0,SendMessageOptions.DontRequireReceiver);
        }
	}

    virtual public void Update()
    {
        // Only a button configured for the rank scene toggles itself. Its UIImageButton is
        // disabled while the rank scene is current and re-enabled otherwise, and the flag is
        // written only when it changes.
        if( EUIState.eUIS_Rank.Equals(state))
        {
            if( EUIState.eUIS_Rank.Equals(UIControl.GetUIState()) )
            {
                if( ((UIImageButton)GetComponent(typeof(UIImageButton))).enabled )
                    ((UIImageButton)GetComponent(typeof(UIImageButton))).enabled =false;
            }
            else
            {
                if( !((UIImageButton)GetComponent(typeof(UIImageButton))).enabled )
                    ((UIImageButton)GetComponent(typeof(UIImageButton))).enabled =true;
            }
        }       
    
    }
   virtual public void Main() { }

}

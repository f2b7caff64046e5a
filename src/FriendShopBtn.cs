/*
 * On click, sends OpenPanelParam with argument 0 to the linked panel object. Nothing happens if no
 * panel is set, and a target without that method is ignored.
 */
using UnityEngine;

[System.Serializable]
public class FriendShopBtn : MonoBehaviour
{
    public GameObject openPanelObj;
    
    virtual public void OnClick()
    {
        if( null != openPanelObj )
        {
            openPanelObj.SendMessage("OpenPanelParam",0,SendMessageOptions.DontRequireReceiver);
        }
    }

   virtual public void Main() { }

}

/*
 * On click, sends OpenPanelParam with argument 0 to the linked panel object, if any. A target
 * without that method is ignored.
 */
using UnityEngine;

[System.Serializable]
public class ItemShopBtn : MonoBehaviour
{
    public GameObject panelObject;

    virtual public void OnClick()
    {
        if( null != panelObject )
        {
            panelObject.SendMessage("OpenPanelParam",0,SendMessageOptions.DontRequireReceiver);
        }
    }

   virtual public void Main() { }

}

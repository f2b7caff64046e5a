/*
 * Forwards a click to targetObj as a Select message, with no error if nothing there handles it.
 */
using UnityEngine;

[System.Serializable]

public class CharShopPanelSelectBtn : MonoBehaviour
{
    public GameObject targetObj;

    public void OnClick()
    {
        targetObj.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
    }
}

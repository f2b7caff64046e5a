/*
 * Switches the UI to the eUIS_MsgDepo scene when the object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class MsgBtn : MonoBehaviour
{
    
    virtual public void OnClick()
    {
        UIControl.OpenUIScene(EUIState.eUIS_MsgDepo);
    }

   virtual public void Main() { }

}

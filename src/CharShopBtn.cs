/*
 * Switches the UI to the character shop scene when the object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class CharShopBtn : MonoBehaviour
{
    
    virtual public void OnClick()
    {
        UIControl.OpenUIScene(EUIState.eUIS_CharShop);
    }

   virtual public void Main() { }

}

/*
 * Opens the record UI scene when the button is clicked.
 */
using UnityEngine;


[System.Serializable]
public class OptionBtn : MonoBehaviour  
{
    public new void OnClick() 
    { 
        UIControl.OpenUIScene( EUIState.eUIS_Record);
    }
}

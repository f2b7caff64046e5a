/*
 * A menu radio button that opens its UI scene when clicked, or sends OpenPanelParam 0 to a linked
 * panel instead. It re-checks its UICheckbox whenever its scene becomes current.
 */
using UnityEngine;

[System.Serializable]
public class MenuRadioBtn : MonoBehaviour
{
	public EUIState state = EUIState.eUIS_None;
    public GameObject openPanelObj;
    
	[HideInInspector]
	public UICheckbox checkBox;

	virtual public void Start()
	{
		// The checkbox is found in Start, so Update depends on Start having run and on a
		// UICheckbox being present on the same object.
		checkBox = (UICheckbox)gameObject.GetComponent(typeof(UICheckbox));
	}

	virtual public void Update()
	{
        if(UIControl.DoSkip((int)EUIPanel.eUIP_MenuButton))
            return;

		// This only ever sets the box to checked. Unchecking is left to the checkbox group.
		if( !checkBox.isChecked && state == UIControl.GetUIState() )
		{
			checkBox.isChecked = true;
		}
	}

	virtual public void OnClick()
	{
        if( null == openPanelObj )
		    UIControl.OpenUIScene(state);
        else
        {
            openPanelObj.SendMessage("OpenPanelParam",0,SendMessageOptions.DontRequireReceiver);
        }
	}

   virtual public void Main() { }

}

/*
 * One row of the statistics list: SetInfo tints all three labels, writes the name and a
 * thousands-grouped value, and shows the unit as text or, when a sprite name is given, as a
 * sprite.
 */
using UnityEngine;

public class RecordPanelRecord : MonoBehaviour {
	public UILabel nameLbl;
	public UILabel valueLbl;
	public UILabel unitLbl;
	public UISprite unitImg;
	
	
	public void SetInfo(string _name, int _value, string _unitName, string _unitSprName, Color _color)
	{
		nameLbl.color = _color;
		valueLbl.color = _color;
		unitLbl.color = _color;
		
		nameLbl.text = _name;
		valueLbl.text = _value.ToString("#,#0");
		unitLbl.text = _unitName;
		
		// An empty string counts as a sprite name here; only null shows the text unit.
		if(null != _unitSprName)
		{
			unitLbl.enabled = false;
			unitImg.enabled = true;
			unitImg.spriteName = _unitSprName;
		}
		else
		{
			unitLbl.enabled = true;
			unitImg.enabled = false;
		}
	}
}

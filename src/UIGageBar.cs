/*
 * Shows a float on a label with 0, 1 or 2 decimals chosen by decPt; any other decPt falls back to
 * one decimal, and Awake shows 0 at once.
 */
using UnityEngine;


[System.SerializableAttribute]
public class UIGageBar : MonoBehaviour {
	public UILabel valueLbl;
	
	public int decPt = 1;
	
	
	public virtual void Awake() {
		UpdateGage(0.0f);
	}
	
	public virtual void Start() {
	}
	
	public virtual void UpdateGage(float value) {
		switch(decPt) {
		case 0:
			valueLbl.text = value.ToString("#0");
			break;
		case 1:
			valueLbl.text = value.ToString("#0.0");
			break;
		case 2:
			valueLbl.text = value.ToString("#0.00");
			break;
		default:
			valueLbl.text = value.ToString("#0.0");
			break;
		}
	}
	
	public virtual void SetValue(float value) {
		UpdateGage(value);
	}
	
	/// <summary>
	/// Takes effect on the next UpdateGage or SetValue call.
	/// </summary>
	public virtual void SetDecimalPoint(int Pt) {
		decPt = Pt;
	}
}

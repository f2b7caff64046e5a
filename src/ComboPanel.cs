/*
 * Shows a combo reward as "+N Combo MPt!", rounding the vector's x and y to whole numbers;
 * FinishCombo destroys the panel after the current frame finishes rendering.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class ComboPanel : MonoBehaviour {
	public UILabel comboLbl;
	
	public IEnumerator FinishCombo()
	{
		yield return new WaitForEndOfFrame();
		Destroy(this.gameObject);
	}

	public void SetCombo(Vector2 val)
	{
		int nH = UnityBuiltins.parseInt(val.x);
		int nL = UnityBuiltins.parseInt(val.y);
		comboLbl.text = "+" + nH.ToString("#0") + " Combo " + nL.ToString("#0") + "Pt!" ;
	}
}

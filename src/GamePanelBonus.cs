/*
 * Keeps five bonus indicators, each a front and back image pair of which one is shown. ClearBonus
 * dims all five by showing only the backs, and BonusOn lights one by swapping in its front.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

/*
  ボーナス画像の透明度を上げる時は、
 　バックの画像をoffにして
  フロンドの画像をonして明るくする！.
 　逆に透明にしたい時は
 　フロンドの画像をoffにしてバック画像をonに！だ。！！.
*/

[Serializable]
public class GamePanelBonus  : MonoBehaviour {

public GameObject BfrontImg;
public GameObject OfrontImg;
public GameObject NfrontImg;
public GameObject UfrontImg;
public GameObject SfrontImg;

public GameObject BbackImg;
public GameObject ObackImg;
public GameObject NbackImg;
public GameObject UbackImg;
public GameObject SbackImg;

public virtual void  ClearBonus (){
	BfrontImg.SetActive(false);
	OfrontImg.SetActive(false);
	NfrontImg.SetActive(false);
	UfrontImg.SetActive(false);
	SfrontImg.SetActive(false);
	BbackImg.SetActive(true);
	ObackImg.SetActive(true);
	NbackImg.SetActive(true);
	UbackImg.SetActive(true);
	SbackImg.SetActive(true);
}
 
/// <summary>
/// type 1 to 5 maps to the B, O, N, U, S fields in order; any other value changes nothing, and
/// repeating a type leaves the same state.
/// </summary>
public virtual void  BonusOn ( int type  ){
	var temp = type;
	switch(temp)
	{
	case 1:
		BfrontImg.SetActive(true);
		BbackImg.SetActive(false);
		break;
	case 2:
		OfrontImg.SetActive(true);
		ObackImg.SetActive(false);
		break;
	case 3:
		NfrontImg.SetActive(true);
		NbackImg.SetActive(false);
		break;
	case 4:
		UfrontImg.SetActive(true);
		UbackImg.SetActive(false);
		break;
	case 5:
		SfrontImg.SetActive(true);
		SbackImg.SetActive(false);
		break;
	}
}
}

/*
 * Fills the versus-friend panel with a name (an empty name keeps the previous one), a rank with a
 * fixed suffix, a score, and a picture that SetImg downloads from a URL.
 */
using UnityEngine;
using System.Collections; 
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class GamePanelVsFriend  : MonoBehaviour {
		
public UILabel nameLbl;
public UILabel rankLbl;
public UILabel scoreLbl;

public UITexture vsFriendImg;

public virtual void  SetName ( String name  ){
	if(name.Length <= 0){
	    return;
	}
	nameLbl.text = name;
}

public virtual void  SetRank ( int rank  ){
	rankLbl.text = "" + rank.ToString("#0") + "等";
}

public virtual void  SetScore ( int score  ){
	scoreLbl.text = score.ToString("#0");
}

public virtual IEnumerator  SetImg ( String url  ){
	WWW www = new WWW(url);//URLから画像ファイルを取得する:WWWを作成、画像のURLを渡す
	yield return www; //URLからのデータ取得を待つ
	vsFriendImg.mainTexture = www.texture;//UITextureに画像を反映させる
}
}

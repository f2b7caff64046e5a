/*
 * On each OnGUI pass, draws distance, score and money by decrypting the shared GameSceneInfo play
 * values and writing them to three GUIText labels, with M and G suffixes on distance and money.
 */
using UnityEngine;

[System.Serializable]
public class HUD : MonoBehaviour {
	
	public GUIText TextLength;
	public GUIText TextScore;
	public GUIText TextMoney;
	
	public void Start()
	{
	}
	
	public void Update()
	{
	}
	
	public void OnGUI()
	{
		DrawHUD();
	}
	
	public void DrawHUD()
	{
		int tInt;
		tInt = UnityScript.Lang.UnityBuiltins.parseInt(JTool.DecryptFloat(GameSceneInfo.PlayDistance));
		TextLength.text = tInt + "M";
		
		tInt = JTool.DecryptInt(GameSceneInfo.PlayScore);
		TextScore.text = tInt + "";
		
		tInt = JTool.DecryptInt(GameSceneInfo.PlayMoney);
		TextMoney.text = tInt + "G";
	}
}

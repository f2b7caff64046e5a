/*
 * Pre-game menu that loads stage, player and bullet damage from GameSceneInfo in Start. IMGUI
 * buttons let the player change these values. "Start Game" writes them back to GameSceneInfo and
 * then loads the "PlayStage" scene. Stage cycles through 1 to 8, player through 1 to 5, and damage
 * changes in steps of 5. On Android, the Escape key quits the application.
 */
#pragma warning disable 0108
#pragma warning disable 1591
using System;

[Serializable]
public class ReadyGame : UnityEngine.MonoBehaviour {
	
	public int selectStage;
	public int selectPlayer;
	public int bulletDamage;
	public UnityEngine.GUIText TextLoading;
	
	public ReadyGame() {
		this.selectStage = 1;
		this.selectPlayer = 1;
		this.bulletDamage = 10;
	}
	
	public virtual void Start() {
		// PlayerType is an enum, so it is cast to int here to let the menu step through it
		// numerically.
		this.selectPlayer = ((int)(GameSceneInfo.PlayerType));
		this.selectStage = GameSceneInfo.StageType;
		this.bulletDamage = GameSceneInfo.BulletDamage;
		this.TextLoading.text = "Ready";
	}
	
	public virtual void Update() {
	}
	
	public virtual void FixedUpdate() {
		if (((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) 
					&& UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape)))
		{
			UnityEngine.Application.Quit();
		}
	}
	
	public virtual void OnGUI() {
		UnityEngine.GUI.Label(new UnityEngine.Rect(10, 10, 120, 20), Boo.Lang.Runtime.RuntimeServices.op_Addition("NowStage:", this.selectStage));
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(10, 35, 120, 80), "Stage Change"))
		{
			this.selectStage++;
			// Wraps around, so a press at 8 gives 9, which is reset to 1.
			if ((this.selectStage > 8))
			{
				this.selectStage = 1;
			}
		}
		UnityEngine.GUI.Label(new UnityEngine.Rect(140, 10, 120, 20), Boo.Lang.Runtime.RuntimeServices.op_Addition("NowPlayer:", this.selectPlayer));
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(140, 35, 120, 80), "Player Change"))
		{
			this.selectPlayer++;
			if ((this.selectPlayer > 5))
			{
				this.selectPlayer = 1;
			}
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(10, 130, 120, 80), "Start Game"))
		{
			// These values must be stored before LoadLevel so the next scene can read them from
			// GameSceneInfo.
			GameSceneInfo.StageType = this.selectStage;
			GameSceneInfo.PlayerType = ((ePlayerType)(this.selectPlayer));
			GameSceneInfo.BulletDamage = this.bulletDamage;
			this.TextLoading.text = "Loading";
			UnityEngine.Application.LoadLevel("PlayStage");
		}
		UnityEngine.GUI.Label(new UnityEngine.Rect(280, 10, 100, 20), Boo.Lang.Runtime.RuntimeServices.op_Addition("Bullet:", this.bulletDamage));
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(280, 35, 45, 45), "+"))
		{
			this.bulletDamage += 5;
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(330, 35, 45, 45), "-"))
		{
			// No lower bound is enforced, so repeated presses can make the damage zero or
			// negative.
			this.bulletDamage -= 5;
		}
	}
	
	public virtual void Main() {
	}
}

// "Tutorial": the tutorial run that TutorialManager drives step by step (entered from the mission
// board's tutorial bar and HomeSceneMain.OnYes). TutorialManager (so named, and tagged GameManager:
// GamePanelItemBtn sends the meteor there) with its points, TutorialObstacleManager with its lanes,
// the player, the enemy, pet, item-box and meteor prefabs, the obstacles and their indicator,
// PlayerLeft/PlayerRight, and the HUD: description panel with its touch button, GamePanel with the
// item and pause buttons, the quit menu (TutorialQuiMenuBtn). The track is PlayStage's (PlayStage.cs):
// the player at z 0, things come from the lanes at z -80 towards +z and are gone past z 10.
using UnityEngine;

public static partial class Scenes
{
	static void Tutorial()
	{
		sFx = Prefab("Effect", typeof(EffectDestroy));
		TutorialManager tm = Get<TutorialManager>("TutorialManager");
		tm.gameObject.tag = "GameManager";
		tm.soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		At("PlayerLeft", 6.5f, 0, 0);
		At("PlayerRight", -6.5f, 0, 0);
		At("TutorialManager/CheckPoint", 0, 0, Behind);
		for (int i = 0; i < 5; i++) At("TutorialManager/rushPoint0" + (i + 1), sLanes[i], 0, -20);
		At("TutorialManager/rushAppear", 0, 5, 15);
		At("TutorialManager/rushEnd", 0, 0, -90);
		At("TutorialManager/rushReturn", 2.5f, 0, 2);
		tm.appearPoint = Lanes("TutorialManager", "AppearPoint", Ahead);
		tm.friendPoint = At("TutorialManager/FriendPoint", 6, 0, 8);
		tm.itemPoint = At("TutorialManager/ItemPoint", sLanes[1], 0, Ahead);
		tm.rushWindEffect = Obj("TutorialManager/RushWindEffect");
		tm.rushWindEffect.SetActive(false);

		tm.player = TutorialPlayer();
		tm.MainCamera = Camera();
		tm.MainCamera.GetComponent<SmoothFollowCamera>().target = tm.player.transform;
		tm.HUDcontrol = TutorialHud(tm);
		tm.tObstacleManager = TutorialObstacles(tm.player.gameObject);
		tm.enemy = TutorialEnemy();
		tm.tFriend = TutorialFriend();
		tm.itemBox = TutorialItemBox();
		tm.meteoObject = BoomPrefab("Meteo");
	}

	/// <summary>Alice: moved by the touch areas (and to the lanes the steps set), shooting the table's
	/// level-1 bullets of player type 1, the level-25 ones in max shot from two rows of points.</summary>
	static TutorialPlayer TutorialPlayer()
	{
		GameObject go = Obj("TutorialPlayer", typeof(SphereCollider), typeof(Rigidbody), typeof(TutorialPlayer));
		Body(go, "Player", 0.6f);
		TutorialPlayer p = go.GetComponent<TutorialPlayer>();
		p.model = Obj("TutorialPlayer/Model", typeof(Animation));
		p.rushEffect = Obj("TutorialPlayer/RushEffect").transform;
		p.rushEffect.gameObject.SetActive(false);
		p.Fang_A = Obj("TutorialPlayer/Fang_A").transform;
		p.Boom = BoomPrefab("Boom").transform;
		GameObject indicator = PlayerIndicator();
		p.playerIndicator = indicator;
		p.bulletTypes = new[] { Bullet("BulletNormal") };
		p.bulletObject = new GameObject[3];
		p.msBulletObject = new GameObject[3];
		p.bulletPoints = new Transform[3];
		p.msBulletPoints = new Transform[6];
		for (int i = 0; i < 3; i++) p.bulletPoints[i] = Obj("TutorialPlayer/BulletPoint" + i).transform;
		for (int i = 0; i < 6; i++)
		{
			p.msBulletPoints[i] = Obj("TutorialPlayer/MaxPoint" + i).transform;
			p.msBulletPoints[i].localPosition = new Vector3(i < 3 ? 0.5f : -0.5f, 0, 0);
		}
		p.touchCheckPoint = new[] { -4f, -2f, 0f, 2f, 4f };
		return p;
	}

	/// <summary>A blast (the meteor, the end of a rush): a growing "Boom" sphere that knocks away what it meets.</summary>
	static GameObject BoomPrefab(string name)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Boom));
		go.tag = "Boom";
		go.GetComponent<SphereCollider>().isTrigger = true;
		return go;
	}

	static GameObject TutorialEnemy()
	{
		GameObject go = Enemy("TutorialEnemy", typeof(TutorialEnemy));
		go.GetComponent<SphereCollider>().radius = 1f;
		TutorialEnemy e = go.GetComponent<TutorialEnemy>();
		e.model = Child(go, "Model", typeof(Animation)).transform;
		return go;
	}

	/// <summary>The lion pet (the table's type 0x10003): waits at rushReturn, charges from a rush point.</summary>
	static GameObject TutorialFriend()
	{
		GameObject go = Prefab("TutorialFriend", typeof(SphereCollider), typeof(Rigidbody), typeof(TutorialFriend));
		Body(go, "Friend", 1f);
		TutorialFriend f = go.GetComponent<TutorialFriend>();
		f.FriendType = eFriendType.RushLion;
		f.model = Child(go, "Model", typeof(Animation)).transform;
		f.sphere = go.GetComponent<SphereCollider>();
		f.rushPoints = new Transform[5];
		f.rushEffect = Child(go, "RushEffect").transform;
		f.gaugePanel = Gauge(go);
		return go;
	}

	static GameObject TutorialItemBox()
	{
		GameObject go = Prefab("TutorialItemBox", typeof(SphereCollider), typeof(Rigidbody), typeof(TutorialItemBox));
		Body(go, "Item", 1f);
		go.GetComponent<TutorialItemBox>().model = Child(go, "Model").transform;
		return go;
	}

	/// <summary>The obstacles: fixed ones on the lanes (spawn points 0-4 at z -80, 5-7 a second row
	/// on the first three lanes at z -100), and the marker that blinks for a moving one.</summary>
	static TutorialObstacleManager TutorialObstacles(GameObject player)
	{
		string m = "TutorialObstacleManager";
		TutorialObstacleManager om = Get<TutorialObstacleManager>(m);
		om.player = player;
		At(m + "/CheckPoint", 0, 0, Behind);
		At(m + "/HiddenPoint", 0, 0, -40);
		At(m + "/CurvePoint", 0, 0, -30);
		At(m + "/DelIndiPoint", 0, 0, -20);
		At(m + "/IndicatorPos", 0, 0, -5);
		om.spawnPoint = new Transform[8];
		for (int i = 0; i < 8; i++) om.spawnPoint[i] = At(m + "/Point" + (i + 1), sLanes[i % 5], 0, i < 5 ? Ahead : Ahead - 20);
		GameObject score = Prefab("ObstacleScore", typeof(EffectCombo));
		score.GetComponent<EffectCombo>().label = Child(score, "Label", typeof(UILabel), typeof(Animation)).GetComponent<UILabel>();

		GameObject f = ObstaclePrefab("TutorialObstacleFixed", typeof(TutorialObstacleFixed));
		TutorialObstacleFixed of = f.GetComponent<TutorialObstacleFixed>();
		of.model = Child(f, "Model", typeof(Animation));
		of.obstacleUI = score;
		Fx(of, "effectHit", "effectDie", "risingEffect", "snowEffect");
		om.fixedObstacle = f;

		GameObject o = ObstaclePrefab("TutorialObstacle", typeof(TutorialObstacle));
		TutorialObstacle ob = o.GetComponent<TutorialObstacle>();
		ob.model = Child(o, "Model").transform;
		ob.obstacleUI = score;
		Fx(ob, "effectHit", "effectDie");
		GameObject ind = Prefab("TutorialObstacleIndicator", typeof(TutorialObstacleIndicator));
		ind.tag = "ObstacleIndicator";
		TutorialObstacleIndicator ti = ind.GetComponent<TutorialObstacleIndicator>();
		foreach (string n in new[] { "indicatorNormal", "indicatorCurveLeft", "indicatorCurveLeft2", "indicatorCurveRight", "indicatorCurveRight2" })
			typeof(TutorialObstacleIndicator).GetField(n).SetValue(ti, Child(ind, char.ToUpperInvariant(n[9]) + n.Substring(10), typeof(UISprite)));
		ti.spawnPoint = Child(ind, "SpawnPoint").transform;
		ti.spawnPoint.localPosition = new Vector3(0, 0, Ahead + 5);
		ti.obstacle = o;
		om.indicator = ind;
		return om;
	}

	static GameObject ObstaclePrefab(string name, System.Type script)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), script);
		Body(go, "Obstacle", 1f);
		Sounds(go.GetComponent(script));
		return go;
	}

	// ------------------------------------------------------------------ HUD
	/// <summary>The HUD TutorialManager talks to: the description panel (its line and the touch button
	/// that goes on), GamePanel with the meteor/fire buttons and the pause button, the warning banner,
	/// and the quit menu the pause opens.</summary>
	static HUDControl TutorialHud(TutorialManager tm)
	{
		Obj("UI Root/Camera", typeof(Camera));
		HUDControl hud = Get<HUDControl>("HUDControl");
		string p = Hud0 + "/GamePanel";
		GamePanel gp = Get<GamePanel>(p);
		gp.moneyLbl = Label(p + "/MoneyLbl");
		gp.scoreLbl = Label(p + "/ScoreLbl");
		gp.distanceLbl = Label(p + "/DistanceLbl");
		gp.pauseBtnObj = Button(p + "/PauseBtn", typeof(GamePanelPauseBtn));
		gp.itemBtnObj01 = ItemButton(p + "/MeteoBtn", EHudGamePanelItemBtnType.eHGBT_Left);
		gp.itemBtnObj02 = ItemButton(p + "/FireBtn", EHudGamePanelItemBtnType.eHGBT_Right);
		gp.itemBtnObj02.GetComponent<GamePanelItemBtn>().tutorialManager = tm.gameObject;
		for (int i = 1; i <= 3; i++) typeof(GamePanel).GetField("passiveItemImg0" + i).SetValue(gp, Obj(p + "/PassiveItem" + i, typeof(UISprite)));
		gp.directionKeyBtnObj01 = Button(p + "/DirectionKeyL", typeof(GamePanelDirectionKeyBtn));
		gp.directionKeyBtnObj02 = Button(p + "/DirectionKeyR", typeof(GamePanelDirectionKeyBtn));
		gp.vsFriendPanelObj = Obj(p + "/VsFriend");
		hud.gamePanel = gp;
		hud.msgPanel = MsgPanel();

		string q = Hud0 + "/QuitMenuPanel";
		GameObject menu = Obj(q);
		foreach (EHudTutorialQuitPanelBtnType t in new[] { EHudTutorialQuitPanelBtnType.eTQB_Yes, EHudTutorialQuitPanelBtnType.eTQB_No })
		{
			TutorialQuiMenuBtn b = Button(q + (t == EHudTutorialQuitPanelBtnType.eTQB_Yes ? "/YesBtn" : "/NoBtn"), typeof(TutorialQuiMenuBtn)).GetComponent<TutorialQuiMenuBtn>();
			b.btnType = t;
			b.targetPanelObj = menu;
			b.tutorialManager = tm.gameObject;
		}
		gp.pauseBtnObj.GetComponent<GamePanelPauseBtn>().targetPanelObj = menu;

		string d = Hud0 + "/DescriptionPanel";
		DescriptionPanelInGame dp = Get<DescriptionPanelInGame>(d);
		dp.lineLbl = Label(d + "/TextPanel/LineLbl");
		dp.textPanel = Obj(d + "/TextPanel");
		dp.backPanel = Obj(d + "/BackPanel", typeof(UISprite));
		dp.touchBtn = Button(d + "/TouchBtn", typeof(DescriptionTouchBtn));
		dp.touchBtn.GetComponent<DescriptionTouchBtn>().touchMsg = Obj(d + "/TouchBtn/TouchMsg", typeof(UISprite));
		Obj(d + "/TouchBtn/TouchMsg").GetComponent<UISprite>().spriteName = "TouchMsg";
		hud.descriptionPanel = dp;
		return hud;
	}
}

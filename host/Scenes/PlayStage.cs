// "PlayStage": the run. The managers the code finds by name (GameManager, tagged so too; PlayerManager,
// StageManager, EnemyManager, ObstacleManager, ItemManager, EventManager, FriendsManager,
// RecordManager), their points, the HUD and the camera, and the prefabs they spawn: built objects
// carrying the project's components, models and effects blank. One method per part; the pets are in
// PlayStagePets.cs, the tutorial and versus pieces in PlayStageTutorial.cs and PlayStageVersus.cs.
// The track: the player runs at z 0 between PlayerLeft (x 6.5) and PlayerRight (x -6.5); enemies,
// obstacles and items come from the five lanes at z -80 (x 4, 2, 0, -2, -4) towards +z, and are gone
// past CheckPoint (z 10); bullets fly to -z. The pets wait beside the track (x 5.5 and -5.5).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The five lane x positions, left to right from x 4 to x -4; Lanes, the hat's waypoints and
	/// the pets' rush points all index into this array.
	/// </summary>
	static readonly float[] sLanes = { 4f, 2f, 0f, -2f, -4f };
	/// <summary>
	/// Ahead is the spawn depth for the lane points. Behind is the depth of the managers'
	/// CheckPoint objects.
	/// </summary>
	const float Ahead = -80f, Behind = 10f;
	/// <summary>
	/// The one shared effect prefab that Fx puts into every effect field. PlayStage sets it first,
	/// so every later Fx call finds it set.
	/// </summary>
	static GameObject sFx;

	/// <summary>
	/// Builds the whole run scene in a fixed order, because each builder reads managers that
	/// earlier ones stored on GameManager.
	/// </summary>
	static void PlayStage()
	{
		// This must come before any builder calls Fx, which reads sFx.
		sFx = Prefab("Effect", typeof(EffectDestroy));
		GameManager gm = Get<GameManager>("GameManager");
		gm.gameObject.tag = "GameManager";
		gm.soundManager = GameObject.Find("SoundManager");
		// An existing SoundManager object is reused; one is built only when the name lookup finds
		// nothing.
		if (gm.soundManager == null) gm.soundManager = Obj("SoundManager", typeof(AudioSource), typeof(SoundManager));
		Obj("PlayerLeft").transform.position = new Vector3(6.5f, 0, 0);
		Obj("PlayerRight").transform.position = new Vector3(-6.5f, 0, 0);

		gm.MainCamera = Camera();
		// The HUD is built before Record, which receives it.
		gm.HUDcontrol = Hud(gm);
		gm.recordManager = Record(gm.HUDcontrol);
		// Items must come before Enemies and Obstacles. Both are handed the ItemManager, and
		// Enemies copies its coin and jewel prefabs into the enemy scripts.
		gm.itemManager = Items();
		gm.stageManager = Stage();
		gm.enemyManager = Enemies(gm.itemManager);
		gm.obstacleManager = Obstacles(gm.itemManager);
		// Events reads recordManager, itemManager, enemyManager and obstacleManager from gm, so it
		// must follow all of them.
		gm.eventManager = Events(gm);
		Friends(gm);
		PlayerManager(gm);
		gm.rushWindEffect = Obj("GameManager/RushWindEffect");
		gm.meteoObject = BoomPrefab("Meteo").transform;
		// Five flags, all false at the start.
		gm.bonusCheck = new bool[5];
		Versus(gm);
		PlayStageTutorial(gm);
	}

	/// <summary>A blank effect prefab (it removes itself) for each named effect field of C.</summary>
	static void Fx(object c, params string[] fields)
	{
		// Each name must be a public field of c's type. GetField returns null otherwise, and the
		// next line throws.
		foreach (string f in fields)
		{
			System.Reflection.FieldInfo fi = c.GetType().GetField(f);
			// A Transform-typed field gets the prefab's transform and any other field gets the
			// GameObject. A field of some third type makes SetValue throw.
			fi.SetValue(c, fi.FieldType == typeof(Transform) ? (object)sFx.transform : sFx);
		}
	}

	/// <summary>An HP gauge over GO (hidden until the first hit).</summary>
	static GameObject Gauge(GameObject go)
	{
		// The child carries a Gauge component whose bar and base panels are two sprite children.
		// It starts inactive, and Boss and the coin box turn theirs on again.
		GameObject g = Child(go, "Gauge", typeof(Gauge));
		g.GetComponent<Gauge>().gaugePanel = Child(g, "Bar", typeof(UISprite));
		g.GetComponent<Gauge>().gaugeBasePanel = Child(g, "Base", typeof(UISprite));
		g.SetActive(false);
		return g;
	}

	/// <summary>Three blank clips in each of C's sound lists (the code picks one of up to three).</summary>
	static void Sounds(object c)
	{
		// Every public AudioClip[] field of c is replaced, whatever it held before. Each clip is
		// named after its field, so a field named f gets three clips named f.
		foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip[])) f.SetValue(c, new[] { new AudioClip { name = f.Name }, new AudioClip { name = f.Name }, new AudioClip { name = f.Name } });
	}

	/// <summary>
	/// Finds or builds the object at path, puts it at the given world position and returns its
	/// transform.
	/// </summary>
	static Transform At(string path, float x, float y, float z)
	{
		Transform t = Obj(path).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	/// <summary>
	/// Five points named name+first to name+first+4 at the lane x positions and depth z. For
	/// example, Lanes("ItemManager", "Point", -80) gives Point1 at (4, 0, -80) through Point5 at
	/// (-4, 0, -80).
	/// </summary>
	static Transform[] Lanes(string parent, string name, float z, int first = 1)
	{
		Transform[] t = new Transform[5];
		for (int i = 0; i < 5; i++) t[i] = At(parent + "/" + name + (i + first), sLanes[i], 0, z);
		return t;
	}

	static GameObject Camera()
	{
		GameObject cam = Obj("Main Camera", typeof(Camera), typeof(SmoothFollowCamera));
		cam.tag = "MainCamera";
		// The camera sits 8 up and 12 behind the player line at z 0, on the +z side towards which
		// enemies travel.
		cam.transform.position = new Vector3(0, 8, 12);
		return cam;
	}

	// ------------------------------------------------------------------ managers
	static RecordManager Record(HUDControl hud)
	{
		RecordManager rm = Get<RecordManager>("RecordManager");
		rm.HUDcontrol = hud;
		// The combo and obstacle effects are built the same way: an EffectCombo prefab whose label
		// child also carries an Animation.
		GameObject combo = Prefab("ComboEffect", typeof(EffectCombo));
		combo.GetComponent<EffectCombo>().label = Child(combo, "Label", typeof(UILabel), typeof(Animation)).GetComponent<UILabel>();
		rm.comboEffect = combo;
		GameObject obs = Prefab("ObstacleEffect", typeof(EffectCombo));
		obs.GetComponent<EffectCombo>().label = Child(obs, "Label", typeof(UILabel), typeof(Animation)).GetComponent<UILabel>();
		rm.obstacleEffect = obs;
		return rm;
	}

	static StageManager Stage()
	{
		StageManager sm = Get<StageManager>("StageManager");
		sm.points = new Transform[5];
		// Stage points lie on the track axis at z 0, -L, -2L, -3L and -4L. Here L is stageLength
		// as the component holds it when this runs; with L = 100, Point3 is at z -200.
		for (int i = 0; i < 5; i++) sm.points[i] = At("StageManager/Point" + (i + 1), 0, 0, -sm.stageLength * i);
		sm.pointBg = At("StageManager/PointBg", 0, 0, -200);
		sm.pointEffect = At("StageManager/PointEffect", 0, 0, -100);
		sm.checkPoint = At("StageManager/CheckPoint", 0, 0, 60);
		for (int i = 1; i <= 8; i++)
		{
			// The "00" format pads to two digits, so i = 1 gives "01". The fields stageFloor01
			// through stageEffect08 must all exist, or GetField returns null and SetValue throws.
			string n = i.ToString("00");
			typeof(StageManager).GetField("stageFloor" + n).SetValue(sm, Tagged("Stage" + n, "StageFloor"));
			typeof(StageManager).GetField("stageBg" + n).SetValue(sm, Tagged("StageBg" + n, "StageBg"));
			typeof(StageManager).GetField("stageEffect" + n).SetValue(sm, Tagged("StageEffect" + n, "StageEffect"));
		}
		sm.skyboxDay = Tagged("SkyboxDay", "Skybox");
		sm.skyboxNight = Tagged("SkyboxNight", "Skybox");
		return sm;
	}

	/// <summary>
	/// A plain prefab carrying only the tag, used for the floors, backgrounds, stage effects and
	/// skyboxes.
	/// </summary>
	static GameObject Tagged(string name, string tag)
	{
		GameObject go = Prefab(name);
		go.tag = tag;
		return go;
	}

	static ItemManager Items()
	{
		ItemManager im = Get<ItemManager>("ItemManager");
		im.spawnPoint = Lanes("ItemManager", "Point", Ahead);
		im.itemPoint = At("ItemManager/ItemPoint", 0, 0, Ahead);
		// Five result flags, all false at the start.
		im.bonusResult = new bool[5];
		im.itemBox = Pickup("ItemBox", "Item", typeof(ItemBox));
		im.bonusBoxB = Bonus("BonusB", eBonusBoxType.BonusB);
		im.bonusBoxO = Bonus("BonusO", eBonusBoxType.BonusO);
		im.bonusBoxN = Bonus("BonusN", eBonusBoxType.BonusN);
		im.bonusBoxU = Bonus("BonusU", eBonusBoxType.BonusU);
		im.bonusBoxS = Bonus("BonusS", eBonusBoxType.BonusS);
		im.itemCoinGold = Coin("CoinGold", eDropItemType.CoinGold);
		im.itemCoinSilver = Coin("CoinSilver", eDropItemType.CoinSilver);
		im.itemCoinBronze = Coin("CoinBronze", eDropItemType.CoinBronze);
		im.itemJewelDiamond = Coin("JewelDiamond", eDropItemType.JewelDiamond);
		im.itemJewelSapphire = Coin("JewelSapphire", eDropItemType.JewelSapphire);
		im.itemJewelEmerald = Coin("JewelEmerald", eDropItemType.JewelEmerald);
		im.itemJewelRuby = Coin("JewelRuby", eDropItemType.JewelRuby);
		return im;
	}

	/// <summary>A pickup: tagged trigger sphere with a kinematic body and a blank model child.</summary>
	static GameObject Pickup(string name, string tag, Type script)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), script);
		Body(go, tag);
		// The script must declare a public field named model. It gets the Transform of a Model
		// child that has an Animation.
		script.GetField("model").SetValue(go.GetComponent(script), Child(go, "Model", typeof(Animation)).transform);
		return go;
	}

	/// <summary>
	/// A pickup tagged BonusBox whose letter type is set from the argument.
	/// </summary>
	static GameObject Bonus(string name, eBonusBoxType type)
	{
		GameObject go = Pickup(name, "BonusBox", typeof(BonusBox));
		go.GetComponent<BonusBox>().bonusBoxType = type;
		return go;
	}

	static GameObject Coin(string name, eDropItemType type)
	{
		// Each coin and jewel gets its own CoinEffect prefab as the effect it shows on pickup.
		GameObject go = Pickup(name, "Coin", typeof(ItemCoin));
		ItemCoin c = go.GetComponent<ItemCoin>();
		c.itemType = type;
		c.getCoinEffect = Prefab("CoinEffect", typeof(EffectDestroy)).transform;
		return go;
	}

	static EnemyManager Enemies(ItemManager items)
	{
		EnemyManager em = Get<EnemyManager>("EnemyManager");
		em.itemManager = items;
		em.appearPoints = Lanes("EnemyManager", "Point", Ahead);
		At("EnemyManager/CheckPoint", 0, 0, Behind);
		em.enemyDefPref = Enemy("EnemyCard", typeof(Enemy));
		em.enemyKnightPref = Enemy("EnemyKnight", typeof(Enemy));
		em.enemyScythePref = Enemy("EnemyScythe", typeof(Enemy));
		em.enemyEggPref = Enemy("EnemyEgg", typeof(EnemyEgg));
		em.enemyFrogPref = Enemy("EnemyFrog", typeof(EnemyFrog));
		em.enemyHatPref = Enemy("EnemyHat", typeof(EnemyHat));
		em.enemyJokerPref = Enemy("EnemyJoker", typeof(EnemyJoker));
		// The joker's clone prefab is the joker prefab itself, so every clone it makes has the
		// same script and setup.
		em.enemyJokerPref.GetComponent<EnemyJoker>().cloneJoker = em.enemyJokerPref;
		// the hat's four zig-zag ways (EnemyHat.SetWayType), waypoints on the track
		EnemyHat hat = em.enemyHatPref.GetComponent<EnemyHat>();
		// Four sets of x positions. Waypoint i of each set sits at z Ahead + 30i, which is -80,
		// -50, -20 and 10. Set 3, for example, runs x 0, 4, -4, 0.
		float[][] ways = { new[] { 4f, -4f, 4f, -4f }, new[] { -4f, 4f, -4f, 4f }, new[] { 0f, 4f, -4f, 0f }, new[] { 0f, -4f, 4f, 0f } };
		for (int w = 0; w < 4; w++)
		{
			Transform[] way = new Transform[4];
			for (int i = 0; i < 4; i++) way[i] = At("EnemyManager/Way" + (w + 1) + "/" + i, ways[w][i], 0, Ahead + i * 30);
			// Set w + 1 goes to the field eventTimeAttackSet1 through eventTimeAttackSet4. Each
			// field must exist.
			typeof(EnemyHat).GetField("eventTimeAttackSet" + (w + 1)).SetValue(hat, way);
		}
		// the models the enemy table names, loaded from Resources "Enemy/<name>" (EnemyManager.LoadEnemy)
		foreach (EnemyModelInfo mi in GameSceneInfo.EnemyModelInfoTable ?? new EnemyModelInfo[0])
			EngineHost.Prefabs["Enemy/" + mi.name] = Prefab(mi.name.Substring(mi.name.LastIndexOf('/') + 1), typeof(Animation));
		em.picketSoldier = Enemy("PicketSoldier", typeof(PicketSoldier));
		// the coins and jewels an enemy drops itself (a pet's change magic)
		foreach (GameObject e in new[] { em.enemyDefPref, em.enemyKnightPref, em.enemyScythePref, em.enemyEggPref, em.enemyFrogPref, em.enemyHatPref, em.enemyJokerPref })
			foreach (MonoBehaviour c in e.GetComponents<MonoBehaviour>())
				foreach (string f in new[] { "itemCoinGold", "itemCoinSilver", "itemCoinBronze", "itemJewelRuby", "itemJewelEmerald", "itemJewelSapphire", "itemJewelDiamond" })
					if (c.GetType().GetField(f) != null) c.GetType().GetField(f).SetValue(c, typeof(ItemManager).GetField(f).GetValue(items));
		return em;
	}

	/// <summary>An enemy prefab: its script, a trigger sphere, a kinematic body; its drops and effects.</summary>
	static GameObject Enemy(string name, Type script)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), script);
		Body(go, "Enemy");
		// Enemy(name, script) adds the script and then reads it back as a Component, because the
		// field work below goes through reflection on that type.
		Component c = go.GetComponent(script);
		// its own model, for the bosses' summons (EnemyManager.CreateEnemy sets the table's model instead)
		GameObject model = Child(go, "Model", typeof(Animation));
		System.Reflection.FieldInfo mf = script.GetField("model");
		// The model field may be typed Transform or GameObject, and the matching value is stored.
		mf.SetValue(c, mf.FieldType == typeof(Transform) ? (object)model.transform : model);
		foreach (string f in new[] { "effectHit", "effectDie", "effectSlow", "effectChange", "bonusEffect15", "bonusEffect2" })
			if (script.GetField(f) != null) Fx(c, f);
		// A gauge is added only to scripts that have a gaugePanel field. Here it stays hidden,
		// unlike the bosses' gauges.
		if (script.GetField("gaugePanel") != null) script.GetField("gaugePanel").SetValue(c, Gauge(go));
		Sounds(c);
		return go;
	}

	static ObstacleManager Obstacles(ItemManager items)
	{
		ObstacleManager om = Get<ObstacleManager>("ObstacleManager");
		om.itemManager = items;
		om.spawnPoint = Lanes("ObstacleManager", "Point", Ahead);
		At("ObstacleManager/CheckPoint", 0, 0, Behind);
		At("ObstacleManager/HiddenPoint", 0, 0, -40);
		At("ObstacleManager/CurvePoint", 0, 0, -30);
		At("ObstacleManager/DelIndiPoint", 0, 0, -20);
		At("ObstacleManager/IndicatorPos", 0, 0, -5);
		GameObject[] fixedObs = new GameObject[4];
		// Four fixed obstacles, ObstacleFixed01 to 04. Each keeps its own SphereCollider in sphere
		// along with four effect fields.
		for (int i = 0; i < 4; i++)
		{
			GameObject f = Prefab("ObstacleFixed0" + (i + 1), typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), typeof(ObstacleFixed));
			// Fixed obstacles get 1 as Body's third value, where moving ones use the indicator's
			// obstacleHeight.
			Body(f, "Obstacle", 1f);
			ObstacleFixed of = f.GetComponent<ObstacleFixed>();
			of.model = Child(f, "Model", typeof(Animation));
			of.sphere = f.GetComponent<SphereCollider>();
			Fx(of, "effectHit", "effectDie", "risingEffect", "snowEffect");
			Sounds(of);
			fixedObs[i] = f;
		}
		om.obstacleFixedStage01 = fixedObs[0];
		om.obstacleFixedStage02 = fixedObs[1];
		om.obstacleFixedStage03 = fixedObs[2];
		om.obstacleFixedStage04 = fixedObs[3];
		// Holds one child per warning shape: normal, two left curves and two right curves.
		GameObject ind = Prefab("ObstacleIndicator", typeof(AudioSource), typeof(ObstacleIndicator));
		ind.tag = "ObstacleIndicator";
		ObstacleIndicator oi = ind.GetComponent<ObstacleIndicator>();
		oi.indicatorNormal = Child(ind, "Normal");
		oi.indicatorCurveLeft = Child(ind, "CurveLeft");
		oi.indicatorCurveLeft2 = Child(ind, "CurveLeft2");
		oi.indicatorCurveRight = Child(ind, "CurveRight");
		oi.indicatorCurveRight2 = Child(ind, "CurveRight2");
		oi.spawnPoint = Child(ind, "SpawnPoint").transform;
		// The spawn point sits at local z Ahead + 5, which is -75, relative to wherever the
		// indicator is placed.
		oi.spawnPoint.localPosition = new Vector3(0, 0, Ahead + 5);
		GameObject[] moving = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject o = Prefab("Obstacle0" + (i + 1), typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), typeof(Obstacle));
			// Body's height comes from oi.obstacleHeight as the component holds it at this point.
			Body(o, "Obstacle", oi.obstacleHeight);	// a ball on the track, its centre as high as the indicator spawns it
			Obstacle ob = o.GetComponent<Obstacle>();
			ob.model = Child(o, "Model", typeof(Animation)).transform;
			Fx(ob, "effectHit", "effectDie");
			Sounds(ob);
			moving[i] = o;
		}
		// The moving obstacles are held by the indicator, not by the ObstacleManager, which holds
		// the fixed ones.
		oi.obstacleStage01 = moving[0];
		oi.obstacleStage02 = moving[1];
		oi.obstacleStage03 = moving[2];
		oi.obstacleStage04 = moving[3];
		om.indicator = ind;
		return om;
	}

	static GameObject Events(GameManager gm)
	{
		EventManager ev = Get<EventManager>("EventManager");
		ev.gameManager = gm.gameObject;
		// Five slots, all zero at the start.
		ev.coinSlot = new int[5];
		ev.spawnPoint = Lanes("EventManager", "Point", Ahead);
		ev.mainPoint = At("EventManager/MainPoint", 0, 0, Ahead);
		At("EventManager/bossPoint", 0, 0, -30);
		ev.bossAppearPoint = At("EventManager/bossAppearPoint", 0, 0, -80);
		At("EventManager/vsBossPoint", 0, 0, -30);
		ev.recordManager = gm.recordManager;
		// The event manager and the coin box share ItemManager's three coin prefabs rather than
		// getting their own.
		ev.itemCoinGold = gm.itemManager.itemCoinGold;
		ev.itemCoinSilver = gm.itemManager.itemCoinSilver;
		ev.itemCoinBronze = gm.itemManager.itemCoinBronze;
		Fx(ev, "enemyDieEffect");
		GameObject box = Prefab("CoinBox", typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), typeof(CoinBox));
		Body(box, "CoinBox");
		CoinBox cb = box.GetComponent<CoinBox>();
		cb.model = Child(box, "Model", typeof(Animation));
		cb.gaugePanel = Gauge(box);
		cb.gaugePanel.SetActive(true);					// shown from the start: its code only hides it
		cb.coinGold = ev.itemCoinGold;
		cb.coinSilver = ev.itemCoinSilver;
		cb.coinBronze = ev.itemCoinBronze;
		Fx(cb, "hitEffect");
		ev.coinBox = box;
		ev.bossQueen = Boss("BossQueen", typeof(BossQueen), ev);
		ev.bossRabbit = Boss("BossRabbit", typeof(BossRabbit), ev);
		ev.bossKing = Boss("BossKing", typeof(BossKing), ev);
		ev.bossWorm = Boss("BossWorm", typeof(BossWorm), ev);
		EnemyManager em = gm.enemyManager;
		// All three frog slots hold the same frog prefab, and likewise the three egg slots below.
		ev.bossQueen.GetComponent<BossQueen>().frogTypes = new[] { em.enemyFrogPref, em.enemyFrogPref, em.enemyFrogPref };
		ev.bossRabbit.GetComponent<BossRabbit>().eggTypes = new[] { em.enemyEggPref, em.enemyEggPref, em.enemyEggPref };
		// Five zero vectors at the start.
		ev.bossRabbit.GetComponent<BossRabbit>().appearPoint = new Vector3[5];
		BossWorm worm = ev.bossWorm.GetComponent<BossWorm>();
		// The worm uses the first fixed obstacle prefab and a SpawnPoint child of its own.
		worm.overeatObstacle = gm.obstacleManager.obstacleFixedStage01;
		worm.spawnPoint = Child(ev.bossWorm, "SpawnPoint").transform;
		// Four hat slots, all the same prefab, whose waypoint sets were filled in Enemies.
		ev.hatEnemys = new[] { gm.enemyManager.enemyHatPref, gm.enemyManager.enemyHatPref, gm.enemyManager.enemyHatPref, gm.enemyManager.enemyHatPref };
		return ev.gameObject;
	}

	static GameObject Boss(string name, Type script, EventManager ev)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), script);
		Body(go, "Boss");
		Component c = go.GetComponent(script);
		// The boss script's model field must take a GameObject, since the value is not converted
		// to a Transform here.
		script.GetField("model").SetValue(c, Child(go, "Model", typeof(Animation)));
		foreach (string f in new[] { "effectHit", "effectDie", "appearEffect" })
			if (script.GetField(f) != null) Fx(c, f);
		GameObject gauge = Gauge(go);
		gauge.SetActive(true);							// shown from the start: the boss's code only hides it
		script.GetField("gaugePanel").SetValue(c, gauge);
		foreach (string f in new[] { "coinGold", "coinSilver", "coinBronze" })
			if (script.GetField(f) != null) script.GetField(f).SetValue(c, typeof(EventManager).GetField("itemC" + f.Substring(1)).GetValue(ev));
		return go;
	}

	static void Friends(GameManager gm)
	{
		FriendsManager fm = Get<FriendsManager>("FriendsManager");
		fm.gameManager = gm;
		// Two pet slots on either side of the track at x 5.5 and -5.5, two units past the player
		// line at z 2.
		fm.points = new[] { At("FriendsManager/Slot1", 5.5f, 0, 2), At("FriendsManager/Slot2", -5.5f, 0, 2) };
		// Rush points rushPoint01 to rushPoint05 sit at the five lanes at z -20, with the rush end
		// at z -90.
		for (int i = 0; i < 5; i++) At("FriendsManager/rushPoint0" + (i + 1), sLanes[i], 0, -20);
		At("FriendsManager/rushEnd", 0, 0, -90);
		Pets(fm);
	}

	// ------------------------------------------------------------------ the player
	/// <summary>The marks over the player while an item acts (rush, magnet, panel, lion rush, change).</summary>
	static GameObject PlayerIndicator()
	{
		GameObject indicator = Prefab("PlayerIndicator", typeof(PlayerIndicator));
		PlayerIndicator pi = indicator.GetComponent<PlayerIndicator>();
		pi.piRush = Child(indicator, "Rush");
		pi.piMagnet = Child(indicator, "Magnet");
		pi.piPanel = Child(indicator, "Panel");
		pi.piRushLion = Child(indicator, "RushLion");
		pi.piChange = Child(indicator, "Change");
		return indicator;
	}

	static void PlayerManager(GameManager gm)
	{
		PlayerManager pm = Get<PlayerManager>("PlayerManager");
		pm.changePos = At("PlayerManager/ChangePos", 0, 0, 15);
		// One shared set of five bullet prefabs and one shared indicator are handed to all five
		// characters.
		GameObject[] bullets = { Bullet("BulletNormal"), Bullet("BulletRabbit"), Bullet("BulletElf"), Bullet("BulletWitch"), Bullet("BulletPrincess") };
		GameObject indicator = PlayerIndicator();
		pm.dorothyNormal = Dorothy("DorothyNormal", ePlayerType.Normal, bullets, indicator);
		pm.dorothyRabbit = Dorothy("DorothyRabbit", ePlayerType.Rabbit, bullets, indicator);
		pm.dorothyElf = Dorothy("DorothyElf", ePlayerType.Elf, bullets, indicator);
		pm.dorothyWitch = Dorothy("DorothyWitch", ePlayerType.Witch, bullets, indicator);
		pm.dorothyPrincess = Dorothy("DorothyPrincess", ePlayerType.Princess, bullets, indicator);
	}

	static GameObject Bullet(string name)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(Bullet));
		Body(go, "Bullet");
		go.GetComponent<Bullet>().model = Child(go, "Model").transform;
		return go;
	}

	/// <summary>A character: Player with its model, coin gatherer, bullet and max-shot points, the
	/// effects it switches on, the count-down panel, and the bullet prefabs it picks by name.</summary>
	static GameObject Dorothy(string name, ePlayerType type, GameObject[] bullets, GameObject indicator)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), typeof(Player));
		// The player's Body value is 0.6.
		Body(go, "Player", 0.6f);
		Player p = go.GetComponent<Player>();
		p.playerType = type;
		p.model = Child(go, "Model", typeof(Animation)).transform;
		GameObject gather = Child(go, "CoinGather", typeof(SphereCollider), typeof(Rigidbody), typeof(CoinGather));
		// The gather sphere's size comes from GameSceneInfo.CoinGatherSize. The CoinGather script
		// keeps the same collider as gatherSphere.
		Body(gather, "CoinGather", GameSceneInfo.CoinGatherSize);
		gather.GetComponent<CoinGather>().magnetEffect = Child(gather, "MagnetEffect").transform;
		gather.GetComponent<CoinGather>().gatherSphere = gather.GetComponent<SphereCollider>();
		p.coinGather = gather.transform;
		p.coinEffect = Prefab("CoinGetEffect", typeof(EffectCoin));
		p.bulletTypes = bullets;
		// Empty slots of five for normal and max bullets, filled by the player code.
		p.normalBulletObject = new GameObject[5];
		p.maxBulletObject = new GameObject[5];
		p.bulletPoints = new Transform[5];
		p.maxPoints = new Transform[10];
		// Five bullet points, BulletPoint0 to BulletPoint4, as children.
		for (int i = 0; i < 5; i++) p.bulletPoints[i] = Child(go, "BulletPoint" + i).transform;
		for (int i = 0; i < 10; i++)
		{
			p.maxPoints[i] = Child(go, "MaxPoint" + i).transform;
			// The first five max points sit at local x 0.5 and the last five at -0.5.
			p.maxPoints[i].localPosition = new Vector3(i < 5 ? 0.5f : -0.5f, 0, 0);
		}
		// The lane x positions in reverse order, -4 up to 4.
		p.touchCheckPoint = new[] { -4f, -2f, 0f, 2f, 4f };
		p.bonusCheck = new bool[5];
		p.Fang_A = Child(go, "Fang_A").transform;
		p.rushEffect = Child(go, "RushEffect").transform;
		p.Boom = BoomPrefab("Boom").transform;
		p.shieldEffect = Child(go, "ShieldEffect");
		p.playerIndicator = indicator;
		GameObject panel = Prefab("Panel", typeof(Panel));
		Panel pa = panel.GetComponent<Panel>();
		pa.panelObj = Child(panel, "PanelObj", typeof(Animation));
		// The panel's Animation plays a 0.5 s clip named "appear".
		pa.panelObj.GetComponent<Animation>().clip = new AnimationClip { name = "appear", length = 0.5f };
		pa.panelShotLeft = Child(panel, "ShotLeft").transform;
		pa.panelShotRight = Child(panel, "ShotRight").transform;
		p.panelObj = panel;
		GameObject cool = Child(go, "CoolTimePanel", typeof(CoolTimePanel));
		cool.GetComponent<CoolTimePanel>().timeLbl = Child(cool, "TimeLbl", typeof(UILabel)).GetComponent<UILabel>();
		// The cool-time panel starts hidden.
		cool.SetActive(false);
		p.coolTimePanel = cool;
		return go;
	}

	// ------------------------------------------------------------------ HUD
	const string Hud0 = "UI Root/Camera/Anchor";

	static HUDControl Hud(GameManager gm)
	{
		// The UI camera object is made first, before the panels built under the Hud0 path beneath
		// it.
		Obj("UI Root/Camera", typeof(Camera));
		HUDControl hud = Get<HUDControl>("HUDControl");
		hud.gamePanel = GamePanel(gm);
		hud.msgPanel = MsgPanel();
		hud.eventGage = EventGage();
		hud.menuPanel = MenuPanel();
		// The pause button opens the menu panel, so MenuPanel must be built before this line.
		hud.gamePanel.pauseBtnObj.GetComponent<GamePanelPauseBtn>().targetPanelObj = hud.menuPanel;
		hud.reStartPanel = ReStartPanel(gm);
		hud.presentPanel = PresentPanel(gm);
		hud.presentPanelWhileBoos = PresentPanelWhileBoos(gm);
		// ShopTipPanel reads hud.reStartPanel, so ReStartPanel has to be assigned first.
		hud.shopTipPanel = ShopTipPanel(hud);
		hud.awardPanel = Obj(Hud0 + "/AwardPanel");
		// The award panel starts hidden.
		hud.awardPanel.SetActive(false);
		DescriptionPanelInGame dp = Get<DescriptionPanelInGame>(Hud0 + "/DescriptionPanel");
		dp.lineLbl = Label(Hud0 + "/DescriptionPanel/TextPanel/LineLbl");
		dp.textPanel = Obj(Hud0 + "/DescriptionPanel/TextPanel");
		dp.backPanel = Obj(Hud0 + "/DescriptionPanel/BackPanel", typeof(UISprite));
		dp.touchBtn = Button(Hud0 + "/DescriptionPanel/TouchBtn");
		hud.descriptionPanel = dp;
		return hud;
	}

	static GamePanel GamePanel(GameManager gm)
	{
		string p = Hud0 + "/GamePanel";
		GamePanel gp = Get<GamePanel>(p);
		gp.moneyLbl = Label(p + "/MoneyLbl");
		gp.scoreLbl = Label(p + "/ScoreLbl");
		gp.distanceLbl = Label(p + "/DistanceLbl");
		gp.moneyLblObj = gp.moneyLbl.gameObject;
		gp.scoreLblObj = gp.scoreLbl.gameObject;
		// a combo's label: shown for its clip, then gone (FinishCombo)
		GameObject combo = Prefab("ComboLbl", typeof(ComboPanel), typeof(Animation));
		combo.GetComponent<ComboPanel>().comboLbl = Child(combo, "Label", typeof(UILabel)).GetComponent<UILabel>();
		AnimationClip clip = new AnimationClip { name = "combo", length = 1f };
		// At the 1 s end of the clip, the event calls FinishCombo on the label object.
		clip.AddEvent(new AnimationEvent { functionName = "FinishCombo", time = 1f });
		combo.GetComponent<Animation>().clip = clip;
		gp.comboLblObj = combo;
		gp.pauseBtnObj = Button(p + "/PauseBtn", typeof(GamePanelPauseBtn));
		// The left item button is the meteor button and the right one is the slow button.
		gp.itemBtnObj01 = ItemButton(p + "/MeteoBtn", EHudGamePanelItemBtnType.eHGBT_Left);
		gp.itemBtnObj02 = ItemButton(p + "/SlowBtn", EHudGamePanelItemBtnType.eHGBT_Right);
		gp.passiveItemImg01 = Obj(p + "/PassiveItem1", typeof(UISprite));
		gp.passiveItemImg02 = Obj(p + "/PassiveItem2", typeof(UISprite));
		gp.passiveItemImg03 = Obj(p + "/PassiveItem3", typeof(UISprite));
		gp.directionKeyBtnObj01 = Button(p + "/DirectionKeyL", typeof(GamePanelDirectionKeyBtn));
		gp.directionKeyBtnObj02 = Button(p + "/DirectionKeyR", typeof(GamePanelDirectionKeyBtn));
		GamePanelBonus bonus = Get<GamePanelBonus>(p + "/Bonus");
		string[] letters = { "B", "O", "N", "U", "S" };
		foreach (string l in letters)
		{
			// Each letter fills two fields named after it, for example BfrontImg and BbackImg. The
			// front sprite "BonusB" starts hidden while the "BonusBack" sprite shows.
			typeof(GamePanelBonus).GetField(l + "frontImg").SetValue(bonus, Obj(p + "/Bonus/" + l + "Front", typeof(UISprite)));
			typeof(GamePanelBonus).GetField(l + "backImg").SetValue(bonus, Obj(p + "/Bonus/" + l + "Back", typeof(UISprite)));
			Obj(p + "/Bonus/" + l + "Front").GetComponent<UISprite>().spriteName = "Bonus" + l;
			Obj(p + "/Bonus/" + l + "Back").GetComponent<UISprite>().spriteName = "BonusBack";
			Obj(p + "/Bonus/" + l + "Front").SetActive(false);
		}
		gp.bonusPanel = bonus;
		gp.vsFriendPanel = Get<GamePanelVsFriend>(p + "/VsFriend");
		gp.vsFriendPanelObj = gp.vsFriendPanel.gameObject;
		return gp;
	}

	static GameObject ItemButton(string path, EHudGamePanelItemBtnType type)
	{
		GameObject go = Button(path, typeof(UIImageButton), typeof(GamePanelItemBtn));
		GamePanelItemBtn b = go.GetComponent<GamePanelItemBtn>();
		b.btnType = type;
		b.countLbl = Label(path + "/CountLbl");
		// Each item button also has a count label, a filled cool-down sprite and a spotlight
		// child.
		b.coolImg = Get<UIFilledSprite>(path + "/CoolImg");
		b.spotLightObj = Obj(path + "/SpotLight");
		return go;
	}

	/// <summary>The banners: each plays its clip when shown and hides itself at the clip's end.</summary>
	static HUDMsgPanel MsgPanel()
	{
		string p = Hud0 + "/MsgPanel";
		HUDMsgPanel mp = Get<HUDMsgPanel>(p);
		foreach (System.Reflection.FieldInfo f in typeof(HUDMsgPanel).GetFields())
		{
			// Only GameObject fields are banners. Each must end in "ImgObj" and have at least one
			// character before it, or Substring throws.
			if (f.FieldType != typeof(GameObject)) continue;
			string n = f.Name.Substring(0, f.Name.Length - "ImgObj".Length);
			// The child's path is the stripped name with its first letter upper-cased, so a
			// stripped name "abc" gives child "Abc". The sprite and the clip keep the lower-case
			// name.
			GameObject b = Obj(p + "/" + char.ToUpperInvariant(n[0]) + n.Substring(1), typeof(UISprite), typeof(Animation), typeof(HUDMsgPanelAnimationEvent));
			b.GetComponent<UISprite>().spriteName = n;
			AnimationClip clip = new AnimationClip { name = n, length = 1f };
			// At the 1 s clip end, OnAnimationEnd fires on the banner's HUDMsgPanelAnimationEvent.
			clip.AddEvent(new AnimationEvent { functionName = "OnAnimationEnd", time = 1f });
			b.GetComponent<Animation>().clip = clip;
			b.SetActive(false);
			f.SetValue(mp, b);
		}
		return mp;
	}

	static HUDEventGage EventGage()
	{
		string p = Hud0 + "/EventGage";
		HUDEventGage eg = Get<HUDEventGage>(p);
		eg.moveIconSprObj = Obj(p + "/MoveIcon", typeof(UISprite));
		eg.loadingImgObj = Obj(p + "/Loading", typeof(UIFilledSprite));
		eg.progressImgObj = Obj(p + "/Progress", typeof(UIFilledSprite));
		eg.endIconSprObj = Obj(p + "/EndIcon", typeof(UISprite));
		eg.particleObj = Obj(p + "/Particle");
		eg.skullEyeObj = Obj(p + "/SkullEye", typeof(UISprite));
		eg.fireObj = Obj(p + "/Fire", typeof(UISprite));
		eg.percentageLbl = Label(p + "/PercentageLbl");
		eg.bossIconQueen = Obj(p + "/BossQueen", typeof(UISprite));
		eg.bossIconRabbit = Obj(p + "/BossRabbit", typeof(UISprite));
		eg.bossIconKing = Obj(p + "/BossKing", typeof(UISprite));
		eg.bossIconWorm = Obj(p + "/BossWorm", typeof(UISprite));
		eg.bossIconAlice = Obj(p + "/BossAlice", typeof(UISprite));
		return eg;
	}

	/// <summary>The pause menu: go on (QuitPanelBtn No: un-pause) or quit the run (Yes: to the result).</summary>
	static GameObject MenuPanel()
	{
		string p = Hud0 + "/MenuPanel";
		GameObject go = Obj(p);
		Label(p + "/MsgLbl", "暂停");
		// The quit and continue buttons share the menu panel as their target, and only their
		// btnType differs.
		QuitPanelBtn yes = Button(p + "/QuitBtn", typeof(QuitPanelBtn)).GetComponent<QuitPanelBtn>();
		yes.btnType = EHudQuitPanelBtnType.eHQB_Yes;
		yes.targetPanelObj = go;
		QuitPanelBtn no = Button(p + "/ContinueBtn", typeof(QuitPanelBtn)).GetComponent<QuitPanelBtn>();
		no.btnType = EHudQuitPanelBtnType.eHQB_No;
		no.targetPanelObj = go;
		return go;
	}

	/// <summary>The revive choice: baton, token, 20 cash, real money, or no.</summary>
	static GameObject ReStartPanel(GameManager gm)
	{
		string p = Hud0 + "/ReStartPanel";
		GameObject go = Obj(p);
		Label(p + "/MsgLbl", "复活?");
		foreach (EHudPropPanelBtnType t in new[] { EHudPropPanelBtnType.UseBaton, EHudPropPanelBtnType.UseToken, EHudPropPanelBtnType.UseCash, EHudPropPanelBtnType.UseRMB, EHudPropPanelBtnType.DontUse })
		{
			// The button path is the enum name plus "Btn", so UseBaton gives "UseBatonBtn". Each
			// of the five buttons holds the GameManager's object and this panel.
			ReStartPanel b = Button(p + "/" + t + "Btn", typeof(ReStartPanel)).GetComponent<ReStartPanel>();
			b.btnType = t;
			b.gameManager = gm.gameObject;
			b.targetPanelObj = go;
		}
		go.SetActive(false);
		return go;
	}

	/// <summary>The gift offer after a declined revive: Yes buys (billing), No goes on to the death.</summary>
	static GameObject PresentPanel(GameManager gm)
	{
		string p = Hud0 + "/PresentPanel";
		GameObject go = Obj(p);
		Label(p + "/MsgLbl", "礼包");
		foreach (EHudQuitPanelBtnType t in new[] { EHudQuitPanelBtnType.eHQB_Yes, EHudQuitPanelBtnType.eHQB_No })
		{
			// The Yes value maps to the child "YesBtn" and No to "NoBtn".
			PresentPanel b = Button(p + "/" + (t == EHudQuitPanelBtnType.eHQB_Yes ? "YesBtn" : "NoBtn"), typeof(PresentPanel)).GetComponent<PresentPanel>();
			b.btnType = t;
			b.gameManager = gm.gameObject;
			b.targetPanelObj = go;
		}
		go.SetActive(false);
		return go;
	}

	/// <summary>The gift offer at the start of a run (GameManager.Start opens it and pauses).</summary>
	static GameObject PresentPanelWhileBoos(GameManager gm)
	{
		string p = Hud0 + "/PresentPanelWhileBoos";
		GameObject go = Obj(p);
		Label(p + "/MsgLbl", "礼包");
		foreach (EHudQuitPanelBtnType t in new[] { EHudQuitPanelBtnType.eHQB_Yes, EHudQuitPanelBtnType.eHQB_No })
		{
			PresentPanelWhileBoos b = Button(p + "/" + (t == EHudQuitPanelBtnType.eHQB_Yes ? "YesBtn" : "NoBtn"), typeof(PresentPanelWhileBoos)).GetComponent<PresentPanelWhileBoos>();
			b.btnType = t;
			b.gameManager = gm.gameObject;
			b.targetPanelObj = go;
		}
		go.SetActive(false);
		return go;
	}

	/// <summary>The in-run shop notice (no revive item left, opened from the revive panel): buy, or No back to
	/// the revive panel.</summary>
	static GameObject ShopTipPanel(HUDControl hud)
	{
		string p = Hud0 + "/ShopMsgPanel";
		GameObject go = Obj(p);
		foreach (EHudQuitPanelBtnType t in new[] { EHudQuitPanelBtnType.eHQB_Yes, EHudQuitPanelBtnType.eHQB_No })
		{
			string b = p + "/" + (t == EHudQuitPanelBtnType.eHQB_Yes ? "YesBtn" : "NoBtn");
			ShopMsgPanel m = Button(b, typeof(ShopMsgPanel)).GetComponent<ShopMsgPanel>();
			m.btnType = t;
			m.targetPanelObj = go;
			// Both buttons hold this panel, the revive panel and the HUD.
			m.targetPanelObj2 = hud.reStartPanel;
			m.HUDcontrol = hud;
			m.label = Label(b + "/Label");
			m.UIsprite = Get<UISprite>(b + "/Icon");
		}
		// All three offer and notice panels start hidden, and the revive panel does too.
		go.SetActive(false);
		return go;
	}
}

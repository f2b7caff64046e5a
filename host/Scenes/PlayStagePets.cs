// "PlayStage": FriendsManager's twelve pet prefabs (friendInfo's types, eFriendType), which
// FriendsInit puts at its slots for the pets equipped. Each is tagged Friend, with a trigger sphere,
// its script (FriendRush, FriendShot, FriendDef or FriendSub) and its type, a blank model with the
// bones the parts hang on, the gauge over it, and what the kind needs: the rush points and rush effect,
// the shot point and bullet (FriendBullet: hammer and axes plain, pineapple splash, wizard change,
// monkey shockwave), the guard's hit effect and check field (the monkey's FindObstacle, the
// scarecrow's SlowField), the gatherer's effect.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void Pets(FriendsManager fm)
	{
		fm.rushFarmer = Pet("RushFarmer", eFriendType.RushFarmer, typeof(FriendRush));
		fm.rushPlumber = Pet("RushPlumber", eFriendType.RushPlumber, typeof(FriendRush));
		fm.rushLion = Pet("RushLion", eFriendType.RushLion, typeof(FriendRush));
		fm.shotHammer = Pet("ShotHammer", eFriendType.ShotHammer, typeof(FriendShot));
		fm.shotPineapple = Pet("ShotPineapple", eFriendType.ShotPineapple, typeof(FriendShot));
		fm.shotCut = Pet("ShotCut", eFriendType.ShotCut, typeof(FriendShot));
		fm.defFarmer = Pet("DefFarmer", eFriendType.DefFarmer, typeof(FriendDef));
		fm.defMonkey = Pet("DefMonkey", eFriendType.DefMonkey, typeof(FriendDef));
		fm.defScare = Pet("DefScare", eFriendType.DefScare, typeof(FriendDef));
		fm.subWizard = Pet("SubWizard", eFriendType.SubWizard, typeof(FriendSub));
		fm.subMonkey = Pet("SubMonkey", eFriendType.SubMonkey, typeof(FriendSub));
		fm.subToto = Pet("SubToto", eFriendType.SubToto, typeof(FriendSub));

		fm.shotHammer.GetComponent<FriendShot>().FriendBulletObj = PetBullet("HammerBullet", eFriendBulletType.Normal);
		fm.shotPineapple.GetComponent<FriendShot>().FriendBulletObj = PetBullet("PineappleBullet", eFriendBulletType.Splash);
		fm.shotCut.GetComponent<FriendShot>().FriendBulletObj = PetBullet("AxeBullet", eFriendBulletType.Normal);
		fm.subWizard.GetComponent<FriendSub>().FriendBulletObj = PetBullet("MagicBullet", eFriendBulletType.Change);
		fm.subMonkey.GetComponent<FriendSub>().FriendBulletObj = PetBullet("ShockBullet", eFriendBulletType.Shockwave);
		fm.defMonkey.GetComponent<FriendDef>().checkField = CheckField(fm.defMonkey, null, typeof(FindObstacle));
		fm.defScare.GetComponent<FriendDef>().checkField = CheckField(fm.defScare, "SlowField");
		fm.subToto.GetComponent<FriendSub>().gatherEffect = Child(fm.subToto, "GatherEffect").transform;
	}

	static GameObject Pet(string name, eFriendType type, Type kind)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), kind);
		Body(go, "Friend", 0.8f);
		Component c = go.GetComponent(kind);
		GameObject model = Child(go, "Model", typeof(Animation));
		foreach (string clip in new[] { "idle", "run", "run_attack" })
			model.GetComponent<Animation>().AddClip(new AnimationClip { name = clip, length = 1 }, clip);
		foreach (string bone in new[] { "Dummy_head", "Dummy_hand_L", "Dummy_hand_R", "Dummy_clavicle_L", "Dummy_clavicle_R" }) Child(model, bone);
		kind.GetField("FriendType").SetValue(c, type);
		kind.GetField("model").SetValue(c, model.transform);
		kind.GetField("gaugePanel").SetValue(c, Gauge(go));
		if (kind.GetField("spawnPoint") != null) kind.GetField("spawnPoint").SetValue(c, Child(go, "SpawnPoint").transform);
		if (kind == typeof(FriendRush))
		{
			FriendRush r = (FriendRush)c;
			r.rushPoints = new Transform[5];
			r.sphere = go.GetComponent<SphereCollider>();
			r.rushEffect = Child(go, "RushEffect").transform;
		}
		if (kind == typeof(FriendDef)) ((FriendDef)c).defHitEffect = Child(go, "DefHitEffect").transform;
		return go;
	}

	static GameObject PetBullet(string name, eFriendBulletType type)
	{
		GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(FriendBullet));
		Body(go, "FriendBullet", 0.5f);
		FriendBullet b = go.GetComponent<FriendBullet>();
		b.friendBulletType = type;
		b.model = Child(go, "Model").transform;
		b.sphere = go.GetComponent<SphereCollider>();
		b.isRotateX = true;
		if (type == eFriendBulletType.Splash)
		{
			b.splashEffect = Child(go, "SplashEffect");
			b.splashEffect.SetActive(false);
		}
		return go;
	}

	/// <summary>The guard's field ahead of it (switched on while it guards), with its own body so that
	/// what it meets is its own.</summary>
	static GameObject CheckField(GameObject pet, string tag, params Type[] script)
	{
		GameObject f = Child(pet, "CheckField", typeof(SphereCollider), typeof(Rigidbody));
		foreach (Type t in script) f.AddComponent(t);
		Body(f, tag, 3f);
		f.transform.localPosition = new Vector3(0, 0, 4);
		return f;
	}
}

// PlayStage: the pieces of the run's own tutorial, which GameManager plays while
// MyInfo.gUserInfo.mTutorial is on (a new player): its points under GameManager (CheckPoint, the
// lanes, the pet's rush points, where the pet and the item box come from), the tutorial enemy, pet
// and item box it spawns, the queen it calls, the hint over the meteor button, and the touch button
// of the description panel that goes on (DescriptionTouchBtnInGame).
using UnityEngine;

public static partial class Scenes
{
	static void PlayStageTutorial(GameManager gm)
	{
		string p = "GameManager";
		At(p + "/CheckPoint", 0, 0, Behind);
		for (int i = 0; i < 5; i++)
		{
			At(p + "/rushPoint0" + (i + 1), sLanes[i], 0, -20);
			At(p + "/rushPoint0" + (i + 1) + "/Target", sLanes[i], 0, -30);	// the pet looks at the point's first child
		}
		At(p + "/rushAppear", 0, 5, 15);
		At(p + "/rushEnd", 0, 0, -90);
		At(p + "/rushReturn", 2.5f, 0, 2);
		gm.appearPoint = Lanes(p, "AppearPoint", Ahead);
		gm.friendPoint = At(p + "/FriendPoint", 6, 0, 8);
		gm.itemPoint = At(p + "/ItemPoint", 0, 0, Ahead);
		gm.coinGold = gm.itemManager.itemCoinGold;
		gm.boss = gm.eventManager.GetComponent<EventManager>().bossQueen;

		GameObject enemy = Enemy("TutorialEnemyInGame", typeof(TutorialEnemyInGame));
		enemy.GetComponent<SphereCollider>().radius = 1f;
		enemy.GetComponent<TutorialEnemyInGame>().model = Child(enemy, "Model", typeof(Animation)).transform;
		gm.enemy = enemy;

		GameObject pet = Prefab("TutorialFriendInGame", typeof(SphereCollider), typeof(Rigidbody), typeof(TutorialFriendInGame));
		Body(pet, "Friend", 1f);
		TutorialFriendInGame f = pet.GetComponent<TutorialFriendInGame>();
		f.FriendType = eFriendType.RushLion;
		f.model = Child(pet, "Model", typeof(Animation)).transform;
		f.sphere = pet.GetComponent<SphereCollider>();
		f.rushPoints = new Transform[5];
		f.rushEffect = Child(pet, "RushEffect").transform;
		f.gaugePanel = Gauge(pet);
		gm.tFriend = pet;

		GameObject box = Prefab("TutorialItemBoxInGame", typeof(SphereCollider), typeof(Rigidbody), typeof(TutorialItemBoxInGame));
		Body(box, "Item", 1f);
		box.GetComponent<TutorialItemBoxInGame>().model = Child(box, "Model").transform;
		gm.itemBox = box;

		gm.TouchBtn = Obj(Hud0 + "/GamePanel/MeteoBtn/TouchHint", typeof(UISprite));
		gm.TouchBtn.GetComponent<UISprite>().spriteName = "TouchHint";
		gm.TouchBtn.SetActive(false);
		GameObject touch = gm.HUDcontrol.descriptionPanel.touchBtn;
		touch.AddComponent<DescriptionTouchBtnInGame>().touchMsg = Obj(Hud0 + "/DescriptionPanel/TouchBtn/TouchMsg", typeof(UISprite));
		touch.GetComponent<DescriptionTouchBtnInGame>().touchMsg.GetComponent<UISprite>().spriteName = "TouchMsg";
	}
}

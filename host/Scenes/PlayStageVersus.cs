// "PlayStage": the versus pieces. GameManager's vsBoss prefab (VsBoss), which GenerateVsBoss
// puts at EventManager/bossAppearPoint once the run's score reaches the rival's best; it walks to
// vsBossPoint, fires the stage's obstacles from its shot points and drops coins when shot down. The
// rival's HUD panel (GamePanelVsFriend) is PlayStage.cs's GamePanel/VsFriend; the picket soldier that
// carries a friend's picture gets its picture part here.
using UnityEngine;

public static partial class Scenes
{
	static void Versus(GameManager gm)
	{
		EventManager ev = gm.eventManager.GetComponent<EventManager>();
		GameObject go = Boss("VsBoss", typeof(VsBoss), ev);
		VsBoss vb = go.GetComponent<VsBoss>();
		vb.gaugePanel.SetActive(true);
		vb.modelSub = Picket(go);
		vb.shotFlamePoint = Child(go, "ShotFlamePoint").transform;
		vb.shotFirePoint = new[] { Child(go, "ShotFirePoint0").transform, Child(go, "ShotFirePoint1").transform };
		vb.shotFirePoint[0].localPosition = new Vector3(1, 0, 0);
		vb.shotFirePoint[1].localPosition = new Vector3(-1, 0, 0);
		ObstacleIndicator oi = gm.obstacleManager.indicator.GetComponent<ObstacleIndicator>();
		vb.obstacleStage01 = oi.obstacleStage01;
		vb.obstacleStage02 = oi.obstacleStage02;
		vb.obstacleStage03 = oi.obstacleStage03;
		vb.obstacleStage04 = oi.obstacleStage04;
		gm.vsBoss = go;
		// the soldier that comes out as the run's score passes the next friend's record
		gm.enemyManager.picketSoldier.GetComponent<PicketSoldier>().modelSub = Picket(gm.enemyManager.picketSoldier);
	}

	/// <summary>The picket that carries a friend's picture on its material (SetFriendImageURL).</summary>
	static GameObject Picket(GameObject go)
	{
		GameObject sub = Child(go, "ModelSub", typeof(MeshRenderer));
		sub.renderer.materials = new[] { new Material { name = "item_picket02" } };
		return sub;
	}
}

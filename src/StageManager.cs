/*
 * Builds and maintains a scrolling stage made of five floor pieces plus one background, one effect
 * and a skybox, all chosen by a stage type from 1 to 8, and scrolls the floors every frame. Scene
 * objects are located by tag (StageFloor, StageBg, StageEffect, Skybox) and by name, so the scene
 * itself is the shared state, while GameSceneInfo.StageType holds the chosen type across calls.
 * Awake picks a type and either builds from nothing through StageMake or swaps pieces through
 * StageChange, and FinishEvent switches to a different random type the same way. StageChange runs
 * the Delete...Excluded methods before the ...CreateByType methods, so pieces of the target type
 * that survive trimming are found by name and not created again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang.Runtime.DynamicDispatching;
using Boo.Lang;

[System.Serializable]
public class StageManager : MonoBehaviour  {

	/// <summary>
	/// Spawn positions for the floor pieces; StageFloorCreate reads indices 0 to 4 and
	/// StageReposition reads one index per tagged floor, so the array needs at least as many
	/// entries as there are floors.
	/// </summary>
	public Transform[] points;
	public Transform pointBg;
	public Transform pointEffect;
	/// <summary>
	/// Its z position is the threshold past which Update moves a floor piece to the back of the
	/// row.
	/// </summary>
	public Transform checkPoint;
	/// <summary>
	/// Gap in z between the rearmost floor and a floor that Update moves behind it.
	/// </summary>
	public float stageLength = 51.4f;
	/// <summary>
	/// Tagged floor pieces found in the scene; overwritten on every Update and again at the end of
	/// the frame after floors are created.
	/// </summary>
	public GameObject[] scrollFloors;
	/// <summary>
	/// Working values of Update: count is the number of floors found, find the lowest floor z seen
	/// this frame, and check the index of a floor to move to the back, or -1.
	/// </summary>
	public int count;
	public float find;
	public int check;
	/// <summary>
	/// Floor prefabs for types 1 to 8; the exclusion delete and CheckStageType match scene objects
	/// to them by name.
	/// </summary>
	public GameObject stageFloor01;
	public GameObject stageFloor02;
	public GameObject stageFloor03;
	public GameObject stageFloor04;
	public GameObject stageFloor05;
	public GameObject stageFloor06;
	public GameObject stageFloor07;
	public GameObject stageFloor08;
	/// <summary>
	/// Background prefabs for types 1 to 8; one instance is placed at pointBg.
	/// </summary>
	public GameObject stageBg01;
	public GameObject stageBg02;
	public GameObject stageBg03;
	public GameObject stageBg04;
	public GameObject stageBg05;
	public GameObject stageBg06;
	public GameObject stageBg07;
	public GameObject stageBg08;
	/// <summary>
	/// Effect prefabs for types 1 to 8; one instance is placed at pointEffect.
	/// </summary>
	public GameObject stageEffect01;
	public GameObject stageEffect02;
	public GameObject stageEffect03;
	public GameObject stageEffect04;
	public GameObject stageEffect05;
	public GameObject stageEffect06;
	public GameObject stageEffect07;
	public GameObject stageEffect08;
	/// <summary>
	/// Skybox prefabs: types 1 to 4 use the day one and 5 to 8 the night one.
	/// </summary>
	public GameObject skyboxDay;
	public GameObject skyboxNight;

	/// <summary>
	/// Creates the five floor pieces for typeNum unless an object of that type already exists, then
	/// waits for the end of the frame and refreshes scrollFloors. Values outside 1 to 8 fall to
	/// type 1.
	/// </summary>
	public virtual  System.Collections.IEnumerator StageFloorCreateByType(int typeNum)
	{
		GameObject stageFloor= null;
		GameObject stageFloorClone= null;
		switch (typeNum)
		{
		case 1: 
			// Instantiate names copies with a (Clone) suffix, so both the bare prefab name and the
			// clone name are checked; GameObject.Find returns only active objects, and one match
			// is enough to skip creation.
			stageFloor = GameObject.Find("Stage01");
			stageFloorClone = GameObject.Find("Stage01(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor01);
			}
			break;
		case 2: 
			stageFloor = GameObject.Find("Stage02");
			stageFloorClone = GameObject.Find("Stage02(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor02);
			}
			break;
		case 3: 
			stageFloor = GameObject.Find("Stage03");
			stageFloorClone = GameObject.Find("Stage03(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor03);
			}
			break;
		case 4: 
			stageFloor = GameObject.Find("Stage04");
			stageFloorClone = GameObject.Find("Stage04(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor04);
			}
			break;
		case 5: 
			stageFloor = GameObject.Find("Stage05");
			stageFloorClone = GameObject.Find("Stage05(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor05);
			}
			break;
		case 6: 
			stageFloor = GameObject.Find("Stage06");
			stageFloorClone = GameObject.Find("Stage06(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor06);
			}
			break;
		case 7: 
			stageFloor = GameObject.Find("Stage07");
			stageFloorClone = GameObject.Find("Stage07(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor07);
			}
			break;
		case 8: 
			stageFloor = GameObject.Find("Stage08");
			stageFloorClone = GameObject.Find("Stage08(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor08);
			}
			break;
		default: 
			stageFloor = GameObject.Find("Stage01");
			stageFloorClone = GameObject.Find("Stage01(Clone)");
			if (stageFloor == null && stageFloorClone == null)
			{
				StageFloorCreate(stageFloor01);
			}
			break;
		}
		// Objects destroyed earlier in this frame are gone by the frame's end, so waiting keeps
		// them out of the refreshed array; when started through StartCoroutine the code above runs
		// at once and only this refresh is delayed.
		yield return new WaitForEndOfFrame();
		scrollFloors = GameObject.FindGameObjectsWithTag("StageFloor");
	}

	/// <summary>
	/// Replaces the background with the one for typeNum only when none of that type is found;
	/// DeleteStageBg first destroys every StageBg-tagged object before the new copy is made. Values
	/// outside 1 to 8 fall to type 1.
	/// </summary>
	public virtual  void  StageBgCreateByType(int typeNum)
	{
		GameObject stageBg= null;
		GameObject stageBgClone= null;
		switch (typeNum)
		{
		case 1: 
			stageBg = GameObject.Find("StageBg01");
			stageBgClone = GameObject.Find("StageBg01(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg01);
			}
			break;
		case 2: 
			stageBg = GameObject.Find("StageBg02");
			stageBgClone = GameObject.Find("StageBg02(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg02);
			}
			break;
		case 3: 
			stageBg = GameObject.Find("StageBg03");
			stageBgClone = GameObject.Find("StageBg03(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg03);
			}
			break;
		case 4: 
			stageBg = GameObject.Find("StageBg04");
			stageBgClone = GameObject.Find("StageBg04(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg04);
			}
			break;
		case 5: 
			stageBg = GameObject.Find("StageBg05");
			stageBgClone = GameObject.Find("StageBg05(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg05);
			}
			break;
		case 6: 
			stageBg = GameObject.Find("StageBg06");
			stageBgClone = GameObject.Find("StageBg06(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg06);
			}
			break;
		case 7: 
			stageBg = GameObject.Find("StageBg07");
			stageBgClone = GameObject.Find("StageBg07(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg07);
			}
			break;
		case 8: 
			stageBg = GameObject.Find("StageBg08");
			stageBgClone = GameObject.Find("StageBg08(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg08);
			}
			break;
		default: 
			stageBg = GameObject.Find("StageBg01");
			stageBgClone = GameObject.Find("StageBg01(Clone)");
			if (stageBg == null && stageBgClone == null)
			{
				DeleteStageBg();
				StageBgCreate(stageBg01);
			}
			break;
		}
	}

	/// <summary>
	/// Same pattern as StageBgCreateByType for the effect: create only if no object named for
	/// typeNum exists, after destroying all StageEffect-tagged objects.
	/// </summary>
	public virtual  void  StageEffectCreateByType(int typeNum)
	{
		GameObject stageEffect= null;
		GameObject stageEffectClone= null;
		switch (typeNum)
		{
		case 1: 
			stageEffect = GameObject.Find("StageEffect01");
			stageEffectClone = GameObject.Find("StageEffect01(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect01);
			}
			break;
		case 2: 
			stageEffect = GameObject.Find("StageEffect02");
			stageEffectClone = GameObject.Find("StageEffect02(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect02);
			}
			break;
		case 3: 
			stageEffect = GameObject.Find("StageEffect03");
			stageEffectClone = GameObject.Find("StageEffect03(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect03);
			}
			break;
		case 4: 
			stageEffect = GameObject.Find("StageEffect04");
			stageEffectClone = GameObject.Find("StageEffect04(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect04);
			}
			break;
		case 5: 
			stageEffect = GameObject.Find("StageEffect05");
			stageEffectClone = GameObject.Find("StageEffect05(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect05);
			}
			break;
		case 6: 
			stageEffect = GameObject.Find("StageEffect06");
			stageEffectClone = GameObject.Find("StageEffect06(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect06);
			}
			break;
		case 7: 
			stageEffect = GameObject.Find("StageEffect07");
			stageEffectClone = GameObject.Find("StageEffect07(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect07);
			}
			break;
		case 8: 
			stageEffect = GameObject.Find("StageEffect08");
			stageEffectClone = GameObject.Find("StageEffect08(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect08);
			}
			break;
		default: 
			stageEffect = GameObject.Find("StageEffect01");
			stageEffectClone = GameObject.Find("StageEffect01(Clone)");
			if (stageEffect == null && stageEffectClone == null)
			{
				DeleteStageEffect();
				StageEffectCreate(stageEffect01);
			}
			break;
		}
	}

	/// <summary>
	/// Maps types 1 to 4, and any value outside 1 to 8, to the day skybox and 5 to 8 to the night
	/// skybox, replacing all Skybox-tagged objects only when the wanted one is absent.
	/// </summary>
	public virtual  void  SkyboxCreateByType(int typeNum)
	{
		GameObject skybox= null;
		GameObject skyboxClone= null;
		switch (typeNum)
		{
		case 1: 
		case 2: 
		case 3: 
		case 4: 
			skybox = GameObject.Find("SkyboxDay");
			skyboxClone = GameObject.Find("SkyboxDay(Clone)");
			if (skybox == null && skyboxClone == null)
			{
				DeleteSkybox();
				SkyboxCreate(skyboxDay);
			}
			break;
		case 5: 
		case 6: 
		case 7: 
		case 8: 
			skybox = GameObject.Find("SkyboxNight");
			skyboxClone = GameObject.Find("SkyboxNight(Clone)");
			if (skybox == null && skyboxClone == null)
			{
				DeleteSkybox();
				SkyboxCreate(skyboxNight);
			}
			break;
		default: 
			skybox = GameObject.Find("SkyboxDay");
			skyboxClone = GameObject.Find("SkyboxDay(Clone)");
			if (skybox == null && skyboxClone == null)
			{
				DeleteSkybox();
				SkyboxCreate(skyboxDay);
			}
			break;
		}
	}

	// Update is called once per frame
	public virtual void  Update()
	{
		// The tagged floors are fetched again every frame, so floors added or destroyed elsewhere
		// are picked up without any registration.
		scrollFloors = GameObject.FindGameObjectsWithTag("StageFloor");
		count = scrollFloors.Length;
		// Fewer than five floors only logs and skips scrolling for this frame; five is the count
		// StageFloorCreate makes.
		if (count < 5 || RuntimeServices.op_Equality(scrollFloors, null)) {
			UnityEngine.Debug.Log("StageManager::Update - scrollFloors is null or less.");
		} else {
			// find starts at 0, so it ends as the lowest floor z, or 0 when every floor sits above
			// 0; check starts at -1, meaning no floor to move.
			find = 0;
			check = - 1;
			if (RuntimeServices.op_Equality(scrollFloors, null) || scrollFloors.Length < 5) {
				UnityEngine.Debug.LogError("StageManager::Update - scrollFloors is null");
			}
			// Per-frame scroll amount, read through JTool.DecryptFloat and added to each floor's
			// z.
			float distance = (JTool.DecryptFloat(GameSceneInfo.PlayDistanceDelta));
			for (int i= 0; i < count; ++i)
			{
				float z = (scrollFloors[i].transform.position.z + distance);
				Vector3 position = scrollFloors[i].transform.position;
				position.z = z;
				scrollFloors[i].transform.position = position;
				// Keeps the last index whose z lies beyond the checkpoint, so at most one floor is
				// moved per frame even if several have passed it.
				if (!(scrollFloors[i].transform.position.z <= checkPoint.transform.position.z)) {
					check = i;
				}
				// Tracks the smallest z among the moved floors, which is the rear end of the row.
				if (!(scrollFloors[i].transform.position.z >= find)) {
					find = scrollFloors[i].transform.position.z;
				}
			}
			// Example: checkpoint at z 60 and floors at 61, 9.6, -41.8, -93.2 and -144.6 after
			// scrolling; check is the floor at 61, find is -144.6, and that floor moves to -144.6
			// - 51.4 = -196.0, behind the rest.
			if (check >= 0)
			{
				float value = find - stageLength;
				Vector3 checkPosition = scrollFloors[check].transform.position;
				checkPosition.z = value;
				scrollFloors[check].transform.position = checkPosition;
			}
		}
	}

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so it yields 0 to 8. The clamp turns 0
	/// into 1, which makes type 1 twice as likely (2 in 9) as each of types 2 to 8 (1 in 9).
	/// </summary>
	public virtual  int GetStageRandom()
	{
		int stageType= UnityEngine.Random.Range(0, 9);
		if (stageType < 1) {
			stageType = 1;
		}
		if (stageType > 8) {
			stageType = 8;
		}
		return stageType;
	}

	/// <summary>
	/// Switches an existing stage to typeNum. The deletes run first and keep objects of the target
	/// type (up to five floors and one of each other kind); the create methods then find those
	/// survivors by name and skip them, so only missing pieces are built. Floor creation runs as a
	/// coroutine whose creation step happens at once, while its scrollFloors refresh waits for the
	/// frame end.
	/// </summary>
	public virtual  void  StageChange(int typeNum)
	{
		DeleteSkyboxExcluded(typeNum);
		DeleteStageFloorExculed(typeNum);
		DeleteStageBgExcluded(typeNum);
		DeleteStageEffectExcluded(typeNum);
		SkyboxCreateByType(typeNum);
		StartCoroutine_Auto(StageFloorCreateByType(typeNum));
		StageBgCreateByType(typeNum);
		StageEffectCreateByType(typeNum);
	}

	/// <summary>
	/// Builds every piece for the stored GameSceneInfo.StageType without deleting anything first,
	/// for a scene that has no floors yet.
	/// </summary>
	public virtual  void  StageMake()
	{
		SkyboxCreateByType(GameSceneInfo.StageType);
		StartCoroutine_Auto(StageFloorCreateByType(GameSceneInfo.StageType));
		StageBgCreateByType(GameSceneInfo.StageType);
		StageEffectCreateByType(GameSceneInfo.StageType);
	}

	/// <summary>
	/// Destroys all floors, backgrounds and effects; the skybox is left in place.
	/// </summary>
	public virtual  void  StageClear()
	{
		DeleteStageFloor();
		DeleteStageBg();
		DeleteStageEffect();
	}

	/// <summary>
	/// True when at least one StageFloor-tagged object exists; it uses a local array, so the
	/// scrollFloors field is not changed.
	/// </summary>
	public virtual  bool CheckStageLoad()
	{
		GameObject[] scrollFloors= null;
		scrollFloors = GameObject.FindGameObjectsWithTag("StageFloor");
		bool loaded;
		if (RuntimeServices.op_Equality(scrollFloors, null) || scrollFloors.Length <= 0) {
			loaded = false;
		} else {
			loaded = true;
		}
		return loaded;
	}

	/// <summary>
	/// Reads the type from the name of one StageFloor-tagged object, testing prefab names 01 to 08
	/// in order. With no floor or no name match it returns the stored GameSceneInfo.StageType.
	/// </summary>
	public virtual  int CheckStageType()
	{
		GameObject go= GameObject.FindGameObjectWithTag("StageFloor");
		int type= GameSceneInfo.StageType;
		if (go == null)
		{
			return type;
		}
		if (go.name.Contains(stageFloor01.name))
		{
			type = 1;
		}
		else if (go.name.Contains(stageFloor02.name))
		{
			type = 2;
		}
		else if (go.name.Contains(stageFloor03.name))
		{
			type = 3;
		}
		else if (go.name.Contains(stageFloor04.name))
		{
			type = 4;
		}
		else if (go.name.Contains(stageFloor05.name))
		{
			type = 5;
		}
		else if (go.name.Contains(stageFloor06.name))
		{
			type = 6;
		}
		else if (go.name.Contains(stageFloor07.name))
		{
			type = 7;
		}
		else if (go.name.Contains(stageFloor08.name))
		{
			type = 8;
		}
		return type;
	}

	/// <summary>
	/// Moves each tagged floor back onto the spawn point with the same index, so floor i needs
	/// points[i] to exist.
	/// </summary>
	public virtual  void  StageReposition()
	{
		GameObject[] scrollFloors= null;
		scrollFloors = GameObject.FindGameObjectsWithTag("StageFloor");
		GameObject go;
		int floorCount= scrollFloors.Length;
		for (int i= 0; i < floorCount; ++i)
		{
			go = scrollFloors[i];
			if (go != null) {
				go.transform.position = points[i].position;
			}
		}
	}

	/// <summary>
	/// Destroys every StageFloor-tagged object; Destroy takes effect at the end of the frame, so
	/// the objects can still be found until then.
	/// </summary>
	public virtual  void  DeleteStageFloor()
	{
		GameObject[] scrollFloors= null;
		scrollFloors = GameObject.FindGameObjectsWithTag("StageFloor");
		GameObject go;
		foreach (var go_iter in scrollFloors)
		{
			go = go_iter;
			if (go != null) {
				GameObject.Destroy(go);
			}
		}
	}

	/// <summary>
	/// Keeps at most five floors of stageType and destroys all other floors. Only 1 to 8 select a
	/// prefab; other values leave exceptObject null.
	/// </summary>
	public virtual  void  DeleteStageFloorExculed(int stageType)
	{
		GameObject exceptObject= null;
		switch (stageType)
		{
			case 1:
				exceptObject = stageFloor01;
				break;
			case 2:
				exceptObject = stageFloor02;
				break;
			case 3:
				exceptObject = stageFloor03;
				break;
			case 4:
				exceptObject = stageFloor04;
				break;
			case 5:
				exceptObject = stageFloor05;
				break;
			case 6:
				exceptObject = stageFloor06;
				break;
			case 7:
				exceptObject = stageFloor07;
				break;
			case 8:
				exceptObject = stageFloor08;
				break;
		}
		GameObject[] scrollFloors= null;
		scrollFloors = GameObject.FindGameObjectsWithTag("StageFloor");
		int findCount= 0;
		GameObject go;
		foreach (var go_iter in scrollFloors)
		{
			go = go_iter;
			// Name containment matches both the prefab name and its (Clone) copies.
			if (go != null && go.name.Contains(exceptObject.name)) {
				findCount++;
			}
		}
		// Example: seven matching floors give findCount 7; the loop walks from the end of the
		// array, destroying matches until findCount drops to 5, so two are destroyed.
		if (findCount > 5) {
			int floorCount;
			floorCount = scrollFloors.Length;
			for (int i= floorCount - 1; i >= 0; --i)
			{
				go = scrollFloors[i];
				if (go != null && go.name.Contains(exceptObject.name)) {
					GameObject.Destroy(go);
					findCount--;
				}
				if (findCount <= 5) break;
			}
		}
		// This fresh search still returns the objects destroyed above, since destruction is
		// deferred, but they match the kept name and are skipped here.
		scrollFloors = GameObject.FindGameObjectsWithTag("StageFloor");
		foreach (var go_iter in scrollFloors)
		{
			go = go_iter;
			if (go != null && !go.name.Contains(exceptObject.name)) {
				GameObject.Destroy(go);
			}
		}
	}

	public virtual  void  DeleteStageBg()
	{
		GameObject[] scrollBgs= null;
		scrollBgs = GameObject.FindGameObjectsWithTag("StageBg");
		GameObject go;
		foreach (var go_iter in scrollBgs)
		{
			go = go_iter;
			if (go != null) {
				GameObject.Destroy(go);
			}
		}
	}

	/// <summary>
	/// Same trimming as DeleteStageFloorExculed with a limit of one: one background of stageBgNum
	/// survives and every other StageBg-tagged object is destroyed.
	/// </summary>
	public virtual  void  DeleteStageBgExcluded(int stageBgNum)
	{
		GameObject exceptObject= null;
		switch (stageBgNum)
		{
			case 1:
				exceptObject = stageBg01;
				break;
			case 2:
				exceptObject = stageBg02;
				break;
			case 3:
				exceptObject = stageBg03;
				break;
			case 4:
				exceptObject = stageBg04;
				break;
			case 5:
				exceptObject = stageBg05;
				break;
			case 6:
				exceptObject = stageBg06;
				break;
			case 7:
				exceptObject = stageBg07;
				break;
			case 8:
				exceptObject = stageBg08;
				break;
		}
		GameObject[] scrollBgs= null;
		scrollBgs = GameObject.FindGameObjectsWithTag("StageBg");
		int findCount= 0;
		GameObject go;
		foreach (var go_iter in scrollBgs)
		{
			go = go_iter;
			if (go != null && go.name.Contains(exceptObject.name)) {
				findCount++;
			}
		}
		if (findCount > 1) {
			int bgCount;
			bgCount = scrollBgs.Length;
			for (int i= bgCount - 1; i >= 0; --i)
			{
				go = scrollBgs[i];
				if (go != null && go.name.Contains(exceptObject.name)) {
					GameObject.Destroy(go);
					findCount--;
				}
				if (findCount <= 1) break;
			}
		}
		// This pass reuses the array gathered before trimming rather than searching again.
		foreach (var go_iter in scrollBgs)
		{
			go = go_iter;
			if (go != null && !go.name.Contains(exceptObject.name)) {
				GameObject.Destroy(go);
			}
		}
	}

	public virtual  void  DeleteStageEffect()
	{
		GameObject[] scrollEffects= null;
		scrollEffects = GameObject.FindGameObjectsWithTag("StageEffect");
		GameObject go;
		foreach (var go_iter in scrollEffects)
		{
			go = go_iter;
			if (go != null) {
				GameObject.Destroy(go);
			}
		}
	}

	/// <summary>
	/// Keeps one effect of stageEffectNum and destroys all other StageEffect-tagged objects, using
	/// the same count-then-trim steps as the background version.
	/// </summary>
	public virtual  void  DeleteStageEffectExcluded(int stageEffectNum)
	{
		GameObject exceptObject= null;
		switch (stageEffectNum)
		{
			case 1:
				exceptObject = stageEffect01;
				break;
			case 2:
				exceptObject = stageEffect02;
				break;
			case 3:
				exceptObject = stageEffect03;
				break;
			case 4:
				exceptObject = stageEffect04;
				break;
			case 5:
				exceptObject = stageEffect05;
				break;
			case 6:
				exceptObject = stageEffect06;
				break;
			case 7:
				exceptObject = stageEffect07;
				break;
			case 8:
				exceptObject = stageEffect08;
				break;
		}
		GameObject[] scrollEffects= null;
		scrollEffects = GameObject.FindGameObjectsWithTag("StageEffect");
		int findCount= 0;
		GameObject go;
		foreach (var go_iter in scrollEffects)
		{
			go = go_iter;
			if (go != null && go.name.Contains(exceptObject.name)) {
				findCount++;
			}
		}
		if (findCount > 1) {
			int effectCount;
			effectCount = scrollEffects.Length;
			for (int i= effectCount - 1; i >= 0; --i)
			{
				go = scrollEffects[i];
				if (go != null && go.name.Contains(exceptObject.name)) {
					GameObject.Destroy(go);
					findCount--;
				}
				if (findCount <= 1) break;
			}
		}
		foreach (var go_iter in scrollEffects)
		{
			go = go_iter;
			if (go != null && !go.name.Contains(exceptObject.name)) {
				GameObject.Destroy(go);
			}
		}
	}

	public virtual  void  DeleteSkybox()
	{
		GameObject[] skyboxes= null;
		skyboxes = GameObject.FindGameObjectsWithTag("Skybox");
		GameObject go;
		foreach (var go_iter in skyboxes)
		{
			go = go_iter;
			if (go != null) {
				GameObject.Destroy(go);
			}
		}
	}

	/// <summary>
	/// Keeps one skybox of the day or night kind chosen by stageNum, using the same 1 to 4 and 5 to
	/// 8 split as SkyboxCreateByType, and destroys the rest.
	/// </summary>
	public virtual  void  DeleteSkyboxExcluded(int stageNum)
	{
		GameObject exceptObject= null;
		switch (stageNum)
		{
			case 1:
			case 2:
			case 3:
			case 4:
				exceptObject = skyboxDay;
				break;
			case 5:
			case 6:
			case 7:
			case 8:
				exceptObject = skyboxNight;
				break;
		}
		GameObject[] skyboxes= null;
		skyboxes = GameObject.FindGameObjectsWithTag("Skybox");
		int findCount= 0;
		GameObject go;
		foreach (var go_iter in skyboxes)
		{
			go = go_iter;
			if (go != null && go.name.Contains(exceptObject.name)) {
				findCount++;
			}
		}
		if (findCount > 1) {
			int skyboxCount;
			skyboxCount = skyboxes.Length;
			for (int i= skyboxCount - 1; i >= 0; --i)
			{
				go = skyboxes[i];
				if (go != null && go.name.Contains(exceptObject.name)) {
					GameObject.Destroy(go);
					findCount--;
				}
				if (findCount <= 1) break;
			}
		}
		foreach (var go_iter in skyboxes)
		{
			go = go_iter;
			if (go != null && !go.name.Contains(exceptObject.name)) {
				GameObject.Destroy(go);
			}
		}
	}

	/// <summary>
	/// Places five copies of the prefab at points[0] to points[4], taking each point's rotation;
	/// Update checks for this count of five.
	/// </summary>
	public virtual  void  StageFloorCreate(GameObject stageFloor)
	{
		for (int i= 0; i < 5; ++i)
		{
			GameObject.Instantiate(stageFloor, points[i].transform.position, points[i].transform.rotation);
		}
	}

	public virtual  void  StageBgCreate(GameObject stageBg)
	{
		GameObject.Instantiate(stageBg, pointBg.transform.position, pointBg.transform.rotation);
	}

	public virtual  void  StageEffectCreate(GameObject stageEffect)
	{
		GameObject.Instantiate(stageEffect, pointEffect.transform.position, pointEffect.transform.rotation);
	}

	/// <summary>
	/// Unlike the other pieces, the skybox goes to a fixed world position with no rotation rather
	/// than to a point transform.
	/// </summary>
	public virtual  void  SkyboxCreate(GameObject skybox)
	{
		GameObject.Instantiate(skybox, new Vector3(0, -0.0072f, -86), Quaternion.identity);
	}

	/// <summary>
	/// Chooses the stage type when this component wakes. If floors already exist: in HomeScene the
	/// first visit picks any random type and later visits draw until the result differs from the
	/// stored one; in Tutorial type 1 is used without being stored; elsewhere the stored type is
	/// kept. Each of these paths calls StageChange. With no floors, a random type is stored and
	/// StageMake builds from nothing.
	/// </summary>
	public virtual  void  Awake()
	{
		int stageType= GameSceneInfo.StageType;
		if (CheckStageLoad() == true) {
			if (Application.loadedLevelName == "HomeScene") {
				if (GameSceneInfo.isFirstStage == true) {
					GameSceneInfo.isFirstStage = false;
					stageType = GetStageRandom();
				} else {
					while (stageType == GameSceneInfo.StageType)
					{
						stageType = GetStageRandom();
					}
				}
				GameSceneInfo.StageType = stageType;
				StageChange(stageType);
			} else {
				if (Application.loadedLevelName == "Tutorial") {
					StageChange(1);
				} else {
					StageChange(GameSceneInfo.StageType);
				}
			}
		} else {
			stageType = GetStageRandom();
			GameSceneInfo.StageType = stageType;
			StageMake();
		}
	}

	/// <summary>
	/// Draws random types until one differs from the stored type, stores it and switches the stage
	/// to it. Example: with stored type 3, draws of 3 repeat, and the first draw of 1, 2 or 4 to 8
	/// is used.
	/// </summary>
	public virtual  void  FinishEvent()
	{
		int stageNumBefore= GameSceneInfo.StageType;
		while (stageNumBefore == GameSceneInfo.StageType)
		{
			stageNumBefore = GetStageRandom();
		}
		GameSceneInfo.StageType = stageNumBefore;
		StageChange(stageNumBefore);
	}
}

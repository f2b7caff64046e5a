/*
 * Spawns and replaces the player character from five prefabs, keyed 1 Normal, 2 Rabbit, 3 Elf, 4
 * Witch, 5 Princess, and the game-mode paths fall back to Normal for any other key.
 * GameSceneInfo.PlayerType is the shared state. Awake settles it from the equipped inventory item
 * before spawning, and the change path rewrites it with a randomly picked type. Each spawned
 * character gets its mode through SendMessage("SetActionType", ...): Game for normal play, Change
 * or Reborn for the copies created at changePos.
 */
using UnityEngine;

[System.Serializable]
public class PlayerManager : MonoBehaviour {

	public GameObject dorothyNormal;
    public GameObject dorothyElf;
    public GameObject dorothyRabbit;
    public GameObject dorothyWitch;
    public GameObject dorothyPrincess;

	public Transform changePos;

	/// <summary>
	/// Order matters here, because GetCharInInven must fix PlayerType before InitPlayer reads it.
	/// </summary>
	public virtual void Awake () {
        GetCharInInven();
        InitPlayer();
	}

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	public virtual void InitPlayer () {
		PlayerCreateByType((int)GameSceneInfo.PlayerType);
	}

	/// <summary>
	/// Removes every object tagged "Player". Unity defers Destroy to the end of the frame, so these
	/// objects still exist for the rest of it.
	/// </summary>
	public virtual void DeletePlayer () {
		GameObject [] playerArray = null;
		playerArray = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject ua in playerArray){
			if(ua != null){
				Destroy(ua);
			}
    	}
	}

	public virtual void PlayerChange (int typeNum) {
		DeletePlayer();
		switch (typeNum) {
			case 1:
				PlayerCreate(dorothyNormal);
			break;

			case 2:
				PlayerCreate(dorothyRabbit);
			break;

			case 3:
				PlayerCreate(dorothyElf);
			break;

			case 4:
				PlayerCreate(dorothyWitch);
			break;

			case 5:
				PlayerCreate(dorothyPrincess);
			break;

			default :
				PlayerCreate(dorothyNormal);
			break;
		}
	}

	/// <summary>
	/// Spawns the type only when the scene has no object named after the prefab and none with
	/// Unity's "(Clone)" suffix for instances. If one is found, it is reused and switched to Game
	/// mode instead.
	/// </summary>
	public virtual void PlayerCreateByType (int typeNum) {
		GameObject player = null;
		GameObject player2 = null;
		switch (typeNum) {
			case 1:
				player = GameObject.Find("DorothyNormal");
				player2 = GameObject.Find("DorothyNormal(Clone)");
				if ((player == null) && (player2 == null) ){
					DeletePlayer();
					PlayerCreate(dorothyNormal);
				}
			break;

			case 2:
				player = GameObject.Find("DorothyRabbit");
				player2 = GameObject.Find("DorothyRabbit(Clone)");
				if ((player == null) && (player2 == null) ){
					DeletePlayer();
					PlayerCreate(dorothyRabbit);
				}
			break;

			case 3:
				player = GameObject.Find("DorothyElf");
				player2 = GameObject.Find("DorothyElf(Clone)");
				if ((player == null) && (player2 == null) ){
					DeletePlayer();
					PlayerCreate(dorothyElf);
				}
			break;

			case 4:
				player = GameObject.Find("DorothyWitch");
				player2 = GameObject.Find("DorothyWitch(Clone)");
				if ((player == null) && (player2 == null) ){
					DeletePlayer();
					PlayerCreate(dorothyWitch);
				}
			break;

			case 5:
				player = GameObject.Find("DorothyPrincess");
				player2 = GameObject.Find("DorothyPrincess(Clone)");
				if ((player == null) && (player2 == null) ){
					DeletePlayer();
					PlayerCreate(dorothyPrincess);
				}
			break;

			default :
				player = GameObject.Find("DorothyNormal");
				player2 = GameObject.Find("DorothyNormal(Clone)");
				if ((player == null) && (player2 == null) ){
					DeletePlayer();
					PlayerCreate(dorothyNormal);
				}
			break;
		}

		if (player != null)
			player.SendMessage("SetActionType", ePlayerActionType.Game);
		if (player2 != null)
			player2.SendMessage("SetActionType", ePlayerActionType.Game);
	}

	public virtual void PlayerCreate (GameObject playerType) {
		GameObject player = (GameObject)Instantiate(playerType, this.transform.position , this.transform.rotation);
		player.SendMessage("SetActionType", ePlayerActionType.Game);
	}

	/// <summary>
	/// The equipped item wins over the stored PlayerType unless it is 0. A result outside 1–5
	/// resets to Normal and logs an error.
	/// </summary>
	public virtual void GetCharInInven () {
		int equipedType = (int)GameSceneInfo.PlayerType;
		{
			equipedType = MyInfo.gCharInventory.GetEquipedItem();
			if (equipedType != 0)
				GameSceneInfo.PlayerType = (ePlayerType)equipedType;
		}
		if (((int)GameSceneInfo.PlayerType >=1) && ((int)GameSceneInfo.PlayerType <= 5)) {
		} else {
			GameSceneInfo.PlayerType = ePlayerType.Normal;
			Debug.LogError("PlayerManager::GetCharInInven - Do not find PlayerType");
		}
	}

	/// <summary>
	/// Places a second character at changePos without removing existing players or touching
	/// PlayerType. A Type outside 1–5 creates nothing and logs an error.
	/// </summary>
	public virtual void CreatePlayerTozShow (int Type) {
		GameObject player = null;
		switch (Type){
			case 1 :
				player = (GameObject)Instantiate(dorothyNormal, changePos.position , this.transform.rotation);
			break;
			case 2 :
				player = (GameObject)Instantiate(dorothyRabbit, changePos.position , this.transform.rotation);
			break;
			case 3 :
				player = (GameObject)Instantiate(dorothyElf, changePos.position , this.transform.rotation);
			break;
			case 4 :
				player = (GameObject)Instantiate(dorothyWitch, changePos.position , this.transform.rotation);
			break;
			case 5 :
				player = (GameObject)Instantiate(dorothyPrincess, changePos.position , this.transform.rotation);
			break;

		}
	
		if (player == null)
			Debug.LogError("PlayerManager::CreateToPlayerToChange - player is null.");
		else
			player.SendMessage("SetActionType", ePlayerActionType.Change);
	}

	/// <summary>
	/// Same spawn as CreatePlayerTozShow, but for the current PlayerType and in Reborn mode.
	/// </summary>
	public virtual void CreatePlayerToLive () {
		int equipedType = (int)GameSceneInfo.PlayerType;
		GameSceneInfo.PlayerType = (ePlayerType)equipedType;
		GameObject player = null;
		switch (equipedType){
			case 1 :
				player = (GameObject)Instantiate(dorothyNormal, changePos.position , this.transform.rotation);
			break;
			case 2 :
				player = (GameObject)Instantiate(dorothyRabbit, changePos.position , this.transform.rotation);
			break;
			case 3 :
				player = (GameObject)Instantiate(dorothyElf, changePos.position , this.transform.rotation);
			break;
			case 4 :
				player = (GameObject)Instantiate(dorothyWitch, changePos.position , this.transform.rotation);
			break;
			case 5 :
				player = (GameObject)Instantiate(dorothyPrincess, changePos.position , this.transform.rotation);
			break;

		}
	
		if (player == null)
			Debug.LogError("PlayerManager::CreateToPlayerToChange - player is null.");
		else
			player.SendMessage("SetActionType", ePlayerActionType.Reborn);
	}

	/// <summary>
	/// Random.Range with ints excludes 6, giving 0–5, and 0 is raised to 1. So type 1 comes up with
	/// chance 2/6 and each of 2–5 with 1/6.
	/// </summary>
	public virtual int GetRandom () {
		int rannum = Random.Range(0, 6);
		if (rannum < 1)
			rannum = 1;
		else if (rannum > 5)
			rannum = 5;	
		return rannum;
	}

	public virtual void CreatePlayerToChange () {
		int rannum;
		
		int count = 0;
		int equipedType = (int)GameSceneInfo.PlayerType;

		// With no preferences, this redraws until a "PlayerLevel" key exists for the type minus
		// one, e.g. type 3 needs "PlayerLevel2". The loop ends only when such a key is found.
		if (MyInfo.gCharInventory.mPreference.Count == 0) {
			rannum = GetRandom();

			while( !PlayerPrefs.HasKey("PlayerLevel" + (rannum-1)) ) {
				rannum = GetRandom();
			}
		} 
		else {
			rannum = MyInfo.gCharInventory.GetPreferenceRandom();

			// A draw must have its level key and be a preference. The first draw and up to five
			// redraws are checked, and the seventh draw is replaced by the equipped type without
			// any check.
			while( !PlayerPrefs.HasKey("PlayerLevel" + (rannum-1)) || !MyInfo.gCharInventory.IsPreference(rannum)){
				rannum = MyInfo.gCharInventory.GetPreferenceRandom();
				
				count++;
				if(count > 5){
					
					rannum = equipedType;
					break;
				}
			}
		}
		
		// The picked type becomes the current PlayerType, so a later CreatePlayerToLive rebuilds
		// this one.
		GameSceneInfo.PlayerType = (ePlayerType)rannum;
		GameObject player = null;
		switch (rannum){
			case 1 :
				player = (GameObject)Instantiate(dorothyNormal, changePos.position , this.transform.rotation);
			break;
			case 2 :
				player = (GameObject)Instantiate(dorothyRabbit, changePos.position , this.transform.rotation);
			break;
			case 3 :
				player = (GameObject)Instantiate(dorothyElf, changePos.position , this.transform.rotation);
			break;
			case 4 :
				player = (GameObject)Instantiate(dorothyWitch, changePos.position , this.transform.rotation);
			break;
			case 5 :
				player = (GameObject)Instantiate(dorothyPrincess, changePos.position , this.transform.rotation);
			break;

		}
	
		if (player == null)
			Debug.LogError("PlayerManager::CreateToPlayerToChange - player is null.");
		else
			player.SendMessage("SetActionType", ePlayerActionType.Change);
	}


	public virtual void Main () {}
}

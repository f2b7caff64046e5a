// The first scene (its name is not in the code): the logo, and the objects that live across scenes.
using UnityEngine;

public static partial class Scenes
{
	static void Logo()
	{
		// LogoPanel reads the Camera on its own object; after the logo it loads FlashScene or HomeScene.
		Obj("Main Camera", typeof(Camera), typeof(LogoPanel)).tag = "MainCamera";

		// InitNetworkProxy keeps this object across scenes (MyInfo.gNetworkProxy); PacketProcess and
		// PlatformBridge set MyInfo.gPacketProcess / gPlatformBridge in Awake and are used in later scenes.
		Obj("NetworkProxy", typeof(NetworkProxy), typeof(InitNetworkProxy), typeof(PacketProcess), typeof(PlatformBridge));

		// FileManager loads data.jen and the options (MyInfo.gGameOptionInfo) in Awake, before
		// SoundManager reads them, and saves in OnDestroy; LoadScript loads the tables once. Both stay
		// for the whole run (DontDestroyGameObject), as does SoundManager (found by name and by tag).
		Obj("FileManager", typeof(FileManager), typeof(LoadScript), typeof(DontDestroyGameObject));
		GameObject snd = Obj("SoundManager", typeof(AudioSource), typeof(SoundManager), typeof(DontDestroyGameObject));
		snd.tag = "SoundManager";
		snd.GetComponent<SoundManager>().playBGM = new[] { snd.GetComponent<AudioSource>() };

		// The billing and analytics glue (outside code, stubs/Glue), messaged by name in every scene.
		Obj("Talkingdata", typeof(Talkingdata), typeof(DontDestroyGameObject));
		// The social/leaderboard SDK glue and the Java side of AndroidBridge (outside code, stubs/Glue).
		Obj("KTControl", typeof(KTControl), typeof(DontDestroyGameObject));
		EngineHost.JavaHandler = AndroidJava.Answer;
	}
}

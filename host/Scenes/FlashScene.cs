// "FlashScene": the intro slides (FlashChange shows flash1..flash6, a tap goes on after 2 s; the
// sixth tap or the back key loads HomeScene).
using UnityEngine;

public static partial class Scenes
{
	static void FlashScene()
	{
		Obj("Camera", typeof(Camera), typeof(ChangeScene));
		FlashChange fc = Get<FlashChange>("Anchor/FlashPanel");
		Obj("Anchor/FlashPanel", typeof(BoxCollider));
		fc.sprite = Get<UISprite>("Anchor/FlashPanel/Slide");
		fc.sprite.spriteName = "flash1";
		fc.label = Label("Anchor/FlashPanel/MsgLbl", "", true);
	}
}

// Stand-in for NGUI 2.x's UISprite, written for this project to run headless: it keeps its atlas
// and sprite name.
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

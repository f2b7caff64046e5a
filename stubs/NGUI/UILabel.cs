// Stand-in for NGUI 2.x's UILabel, written for this project to run headless: it keeps its text.
public class UILabel : UIWidget
{
	string mText = "";

	/// <summary>The label's text; setting null is ignored, as NGUI does.</summary>
	public string text
	{
		get { return mText; }
		set { if (value != null) mText = value; }
	}
}

// Stand-in for NGUI's UILabel: a label's text and line limit, as state.
public class UILabel : UIWidget
{
	string mText = "";

	/// <summary>As in NGUI, null is kept as an empty text.</summary>
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int maxLineCount;
}

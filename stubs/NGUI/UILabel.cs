// Stand-in for NGUI's UILabel: a label's text and line limit, as state.
public class UILabel : UIWidget
{
	public string text = "";
	public int maxLineCount;
}

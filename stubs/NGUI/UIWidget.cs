// Stand-in for NGUI's UIWidget: a widget's state (depth, color, alpha, size); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	/// <summary>The alpha of the widget's color, as in NGUI.</summary>
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

// Stand-in for NGUI's UIBasicSprite: the flip and the fill amount of a sprite, as state.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	public enum Flip
	{
		Nothing,
		Horizontally,
	}

	public Flip flip = Flip.Nothing;

	float fillAmountValue = 1f;

	/// <summary>How much of the sprite is shown, 0 to 1 (clamped as NGUI does).</summary>
	public float fillAmount
	{
		get { return fillAmountValue; }
		set { fillAmountValue = Mathf.Clamp01(value); }
	}
}

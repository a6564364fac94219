using UnityEngine;

/// <summary>
/// The gained experience or coin shown where the hamster was touched; it goes away after LifeTime.
/// </summary>
public class TrainingEffect : MonoBehaviour
{
	public enum EffectType
	{
		Exp,
		Coin
	}

	const float LifeTime = 1f;

	public UISprite iconSprite;
	public UILabel numLabel;

	/// <summary>
	/// num below 0 shows no number.
	/// </summary>
	public void Init(EffectType type, int num)
	{
		iconSprite.spriteName = (type == EffectType.Exp) ? "exp" : "coin";
		numLabel.text = (num < 0) ? string.Empty : "+" + num;
		Invoke("End", LifeTime);
	}

	void End()
	{
		Destroy(gameObject);
	}
}

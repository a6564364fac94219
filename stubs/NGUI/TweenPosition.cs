// Stand-in for NGUI's TweenPosition: while enabled, moves localPosition from "from" to "to" over "duration" seconds, once.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;

	float factor;

	/// <summary>Plays toward "to" from where the tween stands.</summary>
	public void PlayForward()
	{
		enabled = true;
	}

	/// <summary>Puts the tween back at its start: localPosition = from.</summary>
	public void ResetToBeginning()
	{
		factor = 0f;
		transform.localPosition = from;
	}

	void Update()
	{
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		transform.localPosition = Vector3.Lerp(from, to, factor);
		if (factor >= 1f)
		{
			enabled = false;
		}
	}
}

// Stand-in for iTween (the tweening library): MoveTo moves an object over the given time, then sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>The curves in use; easeOutExpo is iTween's default.</summary>
	public enum EaseType
	{
		easeOutExpo,
		easeOutBack,
	}

	Vector3 start;
	Vector3 end;
	bool isLocal;
	float time = 1f;
	float elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	string onComplete;
	object onCompleteParams;
	GameObject onCompleteTarget;
	float? x;
	float? y;
	float? z;

	/// <summary>Pairs of key and value in a Hashtable, as iTween.Hash does.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Moves target to the given x/y/z (position, or localPosition with "islocal") over "time" seconds,
	/// starting on the next frame. Keys are read without regard to case, as iTween does.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
		if (clean.Contains("time")) tween.time = Convert.ToSingle(clean["time"]);
		if (clean.Contains("easetype")) tween.easeType = (EaseType)clean["easetype"];
		if (clean.Contains("x")) tween.x = Convert.ToSingle(clean["x"]);
		if (clean.Contains("y")) tween.y = Convert.ToSingle(clean["y"]);
		if (clean.Contains("z")) tween.z = Convert.ToSingle(clean["z"]);
		tween.onComplete = clean["oncomplete"] as string;
		tween.onCompleteParams = clean["oncompleteparams"];
		tween.onCompleteTarget = clean["oncompletetarget"] as GameObject ?? target;
	}

	void Start()
	{
		start = isLocal ? transform.localPosition : transform.position;
		end = new Vector3(x ?? start.x, y ?? start.y, z ?? start.z);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Vector3 p = t >= 1f ? end : start + (end - start) * Ease(t);
		if (isLocal)
		{
			transform.localPosition = p;
		}
		else
		{
			transform.position = p;
		}
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
			if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			{
				onCompleteTarget.SendMessage(onComplete, onCompleteParams);
			}
		}
	}

	/// <summary>iTween's curves as a fraction of the way (0 at the start, 1 at the end).</summary>
	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			default:
				return 1f - (float)Math.Pow(2, -10 * t);
		}
	}
}

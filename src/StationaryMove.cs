using System;
using UnityEngine;

/// <summary>
/// Drags an item in the cage. Held still for a while it is caught, then follows the finger inside
/// the cage until the finger is lifted, where its position is saved. Touches reach it by name
/// (TouchEventDown/Move/Up/Stationary), as they reach the hamsters.
/// </summary>
public class StationaryMove : MonoBehaviour
{
	/// <summary>
	/// 何秒置いたら掴むか。
	/// </summary>
	const float CatchLimit = 0.5f;

	public CageManager cageManager;
	/// <summary>
	/// 掴んでるか。
	/// </summary>
	public bool catchFlag;
	/// <summary>
	/// When it is caught (with no move), then each move while caught, with the move (what the item moved by).
	/// </summary>
	public Action<Vector3> catchAction;
	/// <summary>
	/// Each move while caught, with where the item is now; z holds the sideways move.
	/// </summary>
	public Action<Vector3> throwAction;
	/// <summary>
	/// When it is let go, with where it is.
	/// </summary>
	public Action<Vector3> stopAction;

	/// <summary>
	/// 掴んでる時間。
	/// </summary>
	float count;

	void Update()
	{
		if (!catchFlag)
		{
			return;
		}
		if (Input.touchCount == 0)
		{
			InitStationary();
			return;
		}
		Vector3 before = transform.localPosition;
		transform.position = cageManager.catCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Clamp(pos.x, -CatManager.WallX, CatManager.WallX);
		pos.y = Mathf.Clamp(pos.y, -CatManager.WallY, CatManager.WallY);
		pos.z = before.z;
		transform.localPosition = pos;

		Vector3 move = pos - before;
		if (move.x == 0f && move.y == 0f)
		{
			return;
		}
		if (catchAction != null)
		{
			catchAction(move);
		}
		if (throwAction != null)
		{
			throwAction(new Vector3(pos.x, pos.y, move.x));
		}
	}

	void TouchEventStationary()
	{
		// Only one thing is held at a time, and nothing while a window is open or while disabled.
		if (catchFlag || !enabled || cageManager.CheckWindowOpen() || cageManager.CheckCatsCatch() || cageManager.CheckEmptyCollisionCatch() || cageManager.CheckItemCatch())
		{
			count = 0;
			return;
		}
		count += Time.deltaTime;
		if (count >= CatchLimit)
		{
			count = 0;
			catchFlag = true;
			if (catchAction != null)
			{
				catchAction(Vector3.zero);
			}
		}
	}

	void TouchEventDown()
	{
		count = 0;
	}

	void TouchEventMove()
	{
		count = 0;
	}

	void TouchEventUp()
	{
		count = 0;
		if (catchFlag)
		{
			InitStationary();
		}
	}

	/// <summary>
	/// 離す。
	/// </summary>
	void InitStationary()
	{
		catchFlag = false;
		if (stopAction != null)
		{
			stopAction(transform.localPosition);
		}
		GetComponent<FurnitureManager>().UpdatePositionDatabase();
	}
}

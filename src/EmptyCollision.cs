using UnityEngine;

/// <summary>
/// The empty floor of the cage. A touch that starts here holds the floor until it is lifted, so it
/// does not stroke or catch what the finger passes over; two touches in a short time call a hamster
/// to the place (CageManager.DoubleTouch).
/// </summary>
public class EmptyCollision : MonoBehaviour
{
	/// <summary>
	/// 二回目のタッチまでの時間。
	/// </summary>
	const float DoubleTouchTime = 0.3f;

	public CageManager cageManager;
	/// <summary>
	/// 床を掴んでるか。
	/// </summary>
	public bool catchFlag;

	float doubleTouchTimer;

	void Update()
	{
		if (doubleTouchTimer > 0f)
		{
			doubleTouchTimer -= Time.deltaTime;
		}
		if (catchFlag && Input.touchCount == 0)
		{
			InitStationary();
		}
	}

	void TouchEventDown()
	{
		if (cageManager.CheckWindowOpen() || cageManager.CheckCatsCatch() || cageManager.CheckItemCatch() || Input.touchCount == 0)
		{
			return;
		}
		catchFlag = true;
		if (doubleTouchTimer > 0f)
		{
			doubleTouchTimer = 0f;
			// The touch in the space of the hamsters.
			Vector3 world = cageManager.catCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
			cageManager.DoubleTouch(cageManager.catBase.transform.parent.InverseTransformPoint(world));
		}
		else
		{
			doubleTouchTimer = DoubleTouchTime;
		}
	}

	void TouchEventUp()
	{
		InitStationary();
	}

	/// <summary>
	/// 床を離す。
	/// </summary>
	public void InitStationary()
	{
		catchFlag = false;
	}
}

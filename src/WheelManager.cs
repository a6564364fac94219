using UnityEngine;

/// <summary>
/// The wheel: it spins at full power while a hamster runs in it, and slows down once it is left.
/// </summary>
public class WheelManager : FurnitureManager
{
	/// <summary>
	/// Degrees a second while a hamster runs.
	/// </summary>
	const float RotationPowerMax = 400f;
	/// <summary>
	/// Degrees a second lost each second once it is left.
	/// </summary>
	const float RotationPowerDown = 100f;

	public float rotationPower;
	/// <summary>
	/// A hamster runs in it.
	/// </summary>
	public bool useFlag;

	float direction = 1f;

	void Update()
	{
		if (!useFlag)
		{
			rotationPower = Mathf.Max(rotationPower - RotationPowerDown * Time.deltaTime, 0f);
		}
		Vector3 angles = itemSprite.transform.localEulerAngles;
		angles.z = (angles.z + rotationPower * direction * Time.deltaTime) % 360f;
		itemSprite.transform.localEulerAngles = angles;
	}

	/// <summary>
	/// A hamster starts running; right when it faces right.
	/// </summary>
	public void StartRotation(bool right)
	{
		useFlag = true;
		direction = right ? -1f : 1f;
		rotationPower = RotationPowerMax;
	}
}

using UnityEngine;

/// <summary>
/// The world map: which mode is being played. Stage unlocks and tutorials belong to Normal only.
/// </summary>
public class WorldManager : MonoBehaviour
{
	public enum WorldMode
	{
		Normal,
		Difficult,
		Special
	}

	public static WorldMode worldMode = WorldMode.Normal;

	/// <summary>
	/// The stage being played in the current mode.
	/// </summary>
	public static int GetStageNumber()
	{
		return StageData.stageNumber;
	}
}

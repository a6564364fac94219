using UnityEngine;

/// <summary>
/// Stage select: the power-up offered first when a stage starts; a newly unlocked item becomes it.
/// </summary>
public class StageSelectManager : MonoBehaviour
{
	public static BlockManager.Type ItemDefaultUseNo;
}

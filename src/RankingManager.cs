using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// Sends the user's scores for the rankings.
/// </summary>
public class RankingManager : MonoBehaviour
{
	/// <summary>
	/// Sends the training (cage) level.
	/// </summary>
	public static void SetScoreCageLevel()
	{
		JsonManager.Create("http://203.0.113.10:8080/jewels7web/rest/ranking/updateCageLevel",
			new string[]
			{
				"device_id", Global.deviceId,
				"cage_level", TrainingLevelManager.ChangeLevelNum().ToString(),
				"app_ver", "6"
			}).Start();
	}
}

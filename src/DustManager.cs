using UnityEngine;

/// <summary>
/// Dust on the cage floor. A touch cleans it away: one dust less is kept, and cleaning counts for
/// the training level like a stroke.
/// </summary>
public class DustManager : MonoBehaviour
{
	public BoxCollider boxCollider;
	public CageManager cageManager;
	public TrainingLevelManager trainingLevelManager;

	void TouchEventDown()
	{
		if (cageManager.CheckWindowOpen())
		{
			return;
		}
		SaveData.instance.data.dustNum--;
		SaveData.instance.Save();
		if (trainingLevelManager)
		{
			trainingLevelManager.AddLevelPoint(1, true, transform.localPosition, Vector3.one);
		}
		Destroy(gameObject);
	}
}

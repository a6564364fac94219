using UnityEngine;

/// <summary>
/// Shows the training level and the progress from the start of the current level toward the next
/// one.
/// </summary>
public class TrainingLevelMeter : MonoBehaviour {
	#region Public member variables.
	/// <summary>
	/// Training level manager.
	/// </summary>
	public TrainingLevelManager trainingLevelManager;

	/// <summary>
	/// Now level.
	/// </summary>
	public UILabel nowLevel;

	/// <summary>
	/// Empirical.
	/// </summary>
	public UILabel empirical;

	/// <summary>
	/// Meter sprite.
	/// </summary>
	public UISprite meterSprite;
	#endregion Public member variables.

	#region MonoBehaviour functions
	/// <summary>
	/// Start is called on the frame when a script is enabled just before 
	/// any of the Update methods is called the first time.
	/// </summary>
	void Start ()
	{
		if (VisitManager.VisitMode)
		{
			gameObject.SetActive(false);
			return;
		}
		
		// レベルメーターを更新
		UpdateLevel();
	}
	#endregion MonoBehaviour functions

	#region Public member functions.
	/// <summary>
	/// Updates the level, the exp label and the gauge.
	/// </summary>
	public void UpdateLevel()
	{
		// A 0-based table index. Row i holds the exp needed to leave level i + 1, so progress is
		// measured from row i - 1 to row i.
		var levelIndex = TrainingLevelManager.ChangeLevelNum() - 1;
		
		int nextLevelExp;
		int nowLevelExp;
		
		if(levelIndex > 0)
		{
			nowLevelExp = SaveData.instance.data.trainingExp - SaveData.instance.trainingList[levelIndex - 1].exp;
			nextLevelExp = SaveData.instance.trainingList[levelIndex].exp - SaveData.instance.trainingList[levelIndex - 1].exp;
		}
		else
		{
			// Level 1 starts from zero exp, so the raw exp and row 0 are used directly.
			nowLevelExp = SaveData.instance.data.trainingExp;
			nextLevelExp = SaveData.instance.trainingList[levelIndex].exp;
		}
		
		// ラベル更新
		this.nowLevel.text = (levelIndex + 1).ToString();
		// A span of zero or less between rows shows MAX, with the gauge full.
		if(nextLevelExp > 0)
			this.empirical.text = nowLevelExp.ToString();
		else
			this.empirical.text = "MAX";
		
		// ゲージ更新
		meterSprite.fillAmount = nextLevelExp > 0 ? (float)nowLevelExp / (float)nextLevelExp : 1f;
	}
	#endregion Public member functions.
}

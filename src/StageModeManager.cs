using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A stage being played: the touches left, the result state and the calls made on a clear.
/// </summary>
public class StageModeManager : MonoBehaviour
{
	public bool resultFlag;
	public int restTouch;
	public MessageWindow rewardWindow;
	public List<CallMethod> clearCallMethodList = new List<CallMethod>();

	/// <summary>
	/// Shows the "+1" over the touches left.
	/// </summary>
	public void PlayPlusOneAnimation()
	{
		Debug.Log("+1 : restTouch " + restTouch);
	}

	/// <summary>
	/// The hamster that clearing stageNo unlocks, or null when it unlocks none.
	/// </summary>
	public static void InitMstCat(ref Mst_Cat cat, int stageNo)
	{
		cat = SaveData.instance.oRMAccessMst.GetMstCatStageCondition(stageNo);
	}
}

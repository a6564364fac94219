using System;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

/// <summary>
/// The user's saved points (Tbl_Data_Int / Tbl_Data_Str), the master lists the scenes read, and the
/// owned hamsters. One instance lives across scenes; its ORMAccess* references are set before it
/// wakes (as a scene would), and Awake loads everything.
/// </summary>
public class SaveData : MonoBehaviour
{
	public static SaveData instance;

	/// <summary>
	/// Seconds of trainingStaminaTimer that make one stamina unit.
	/// </summary>
	public const int StaminaTime = 300;

	public ORMAccess oRMAccess;

	public ORMAccessMst oRMAccessMst;

	public ORMAccessHamster oRMAccessHamster;

	public ORMAccessDeviceId oRMAccessDeviceId;

	public SaveData.Data data = new SaveData.Data();

	/// <summary>
	/// Lives given by a refill, before the bought addChance.
	/// </summary>
	public int chanceMax = 5;

	public List<Mst_Collection> collectionList = new List<Mst_Collection>();

	public List<Mst_Training> trainingList = new List<Mst_Training>();

	/// <summary>
	/// The older save's user, or null when there is none.
	/// </summary>
	public tbl_user oldUser;

	/// <summary>
	/// Strokes and meals since this start.
	/// </summary>
	public int loginStrokeNum;

	public int loginEatNum;

	/// <summary>
	/// The request of SendGetCatData under way, else null.
	/// </summary>
	private JsonOperation catDataOperation;

	private void Awake()
	{
		if (SaveData.instance == null)
		{
			SaveData.instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			this.Load();
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Stamina comes back with time up to the cap of the training level, and the dust timer runs down
	/// (in the kept instance only: a duplicate loaded nothing).
	/// </summary>
	private void Update()
	{
		if (SaveData.instance != this)
		{
			return;
		}
		float cap = this.trainingList[TrainingLevelManager.ChangeLevelNum() - 1].stamina * SaveData.StaminaTime;
		if (this.data.trainingStaminaTimer < cap)
		{
			this.data.trainingStaminaTimer = Mathf.Min(this.data.trainingStaminaTimer + Time.deltaTime, cap);
		}
		this.data.dustTimer = Mathf.Max(this.data.dustTimer - Time.deltaTime, 0f);
	}

	private void OnApplicationQuit()
	{
		this.Save();
	}

	/// <summary>
	/// Whole stamina units in trainingStaminaTimer.
	/// </summary>
	public int TrainingStamina
	{
		get
		{
			return (int)(this.data.trainingStaminaTimer / SaveData.StaminaTime);
		}
	}

	/// <summary>
	/// Every owned hamster (Tbl_User_Item category Cat) in id order, read afresh so the counts are current.
	/// </summary>
	public List<Tbl_User_Item> tbl_user_catList
	{
		get
		{
			return this.oRMAccess.GetDataItemList(ORMAccess.CategoryType.Cat);
		}
	}

	public void Load()
	{
		this.data.chancePoint = this.oRMAccess.GetDataInt((int)DataId.ChancePoint).Data;
		this.data.addChance = this.oRMAccess.GetDataInt((int)DataId.AddChance).Data;
		this.data.continuePoint = this.oRMAccess.GetDataInt((int)DataId.ContinuePoint).Data;
		this.data.hammerPoint = this.oRMAccess.GetDataInt((int)DataId.HammerPoint).Data;
		this.data.rainbowPoint = this.oRMAccess.GetDataInt((int)DataId.RainbowPoint).Data;
		this.data.bombPoint = this.oRMAccess.GetDataInt((int)DataId.BombPoint).Data;
		this.data.crossPoint = this.oRMAccess.GetDataInt((int)DataId.CrossPoint).Data;
		this.data.movePlus = this.oRMAccess.GetDataInt((int)DataId.MovePlus).Data;
		this.data.diamondPoint = this.oRMAccess.GetDataInt((int)DataId.DiamondPoint).Data;
		this.data.coinNum = this.oRMAccess.GetDataInt((int)DataId.CoinNum).Data;
		this.data.trainingExp = this.oRMAccess.GetDataInt((int)DataId.TrainingExp).Data;
		this.data.trainingStaminaTimer = this.oRMAccess.GetDataInt((int)DataId.TrainingStaminaTimer).Data;
		this.data.unityAdsHeartNum = this.oRMAccess.GetDataInt((int)DataId.UnityAdsHeartNum).Data;
		this.data.unityAdsDaily = this.oRMAccess.GetDataInt((int)DataId.UnityAdsDaily).Data;
		this.data.catCapacityCurrent = this.oRMAccess.GetDataInt((int)DataId.CatCapacityCurrent).Data;
		this.data.dustTimer = this.oRMAccess.GetDataInt((int)DataId.DustTimer).Data;
		this.data.dustNum = this.oRMAccess.GetDataInt((int)DataId.DustNum).Data;
		this.data.userName = this.oRMAccess.GetDataStr((int)DataId.UserName).Data;
		this.collectionList = this.oRMAccessMst.GetMstCollectionAll();
		this.trainingList = this.oRMAccessMst.GetMstTrainingAll();
		this.oldUser = this.oRMAccessHamster.GetUser();
		// CatManager's totals: strokes and meals of the owned hamsters (-1 until read), and how many are at love max.
		CatManager.StrokeNum = CatManager.EatNum = CatManager.LoveMaxNum = 0;
		foreach (Tbl_User_Item cat in this.tbl_user_catList)
		{
			Mst_Cat master = this.SearchCat(cat.item_id);
			CatManager.StrokeNum += cat.state01;
			CatManager.EatNum += cat.state02;
			if (CatManager.CheckLoveMax(cat.state01, cat.state02, cat.item_id, cat.state03, master.need_stroke, master.need_eat))
			{
				CatManager.LoveMaxNum++;
			}
		}
		Global.deviceId = this.oRMAccessDeviceId.GetDeviceId();
		if (string.IsNullOrEmpty(Global.deviceId))
		{
			Global.deviceId = Guid.NewGuid().ToString();
			this.oRMAccessDeviceId.InsertDeviceId(Global.deviceId);
		}
	}

	/// <summary>
	/// Writes data back; the timers keep whole seconds.
	/// </summary>
	public void Save()
	{
		this.oRMAccess.UpdateDataInt2((int)DataId.ChancePoint, this.data.chancePoint);
		this.oRMAccess.UpdateDataInt2((int)DataId.AddChance, this.data.addChance);
		this.oRMAccess.UpdateDataInt2((int)DataId.ContinuePoint, this.data.continuePoint);
		this.oRMAccess.UpdateDataInt2((int)DataId.HammerPoint, this.data.hammerPoint);
		this.oRMAccess.UpdateDataInt2((int)DataId.RainbowPoint, this.data.rainbowPoint);
		this.oRMAccess.UpdateDataInt2((int)DataId.BombPoint, this.data.bombPoint);
		this.oRMAccess.UpdateDataInt2((int)DataId.CrossPoint, this.data.crossPoint);
		this.oRMAccess.UpdateDataInt2((int)DataId.MovePlus, this.data.movePlus);
		this.oRMAccess.UpdateDataInt2((int)DataId.DiamondPoint, this.data.diamondPoint);
		this.oRMAccess.UpdateDataInt2((int)DataId.CoinNum, this.data.coinNum);
		this.oRMAccess.UpdateDataInt2((int)DataId.TrainingExp, this.data.trainingExp);
		this.oRMAccess.UpdateDataInt2((int)DataId.TrainingStaminaTimer, (int)this.data.trainingStaminaTimer);
		this.oRMAccess.UpdateDataInt2((int)DataId.UnityAdsHeartNum, this.data.unityAdsHeartNum);
		this.oRMAccess.UpdateDataInt2((int)DataId.UnityAdsDaily, this.data.unityAdsDaily);
		this.oRMAccess.UpdateDataInt2((int)DataId.CatCapacityCurrent, this.data.catCapacityCurrent);
		this.oRMAccess.UpdateDataInt2((int)DataId.DustTimer, (int)this.data.dustTimer);
		this.oRMAccess.UpdateDataInt2((int)DataId.DustNum, this.data.dustNum);
		this.oRMAccess.UpdateDataStr2((int)DataId.UserName, this.data.userName);
	}

	/// <summary>
	/// The master row of one hamster (a default row when the id is unknown).
	/// </summary>
	public Mst_Cat SearchCat(int id)
	{
		return this.oRMAccessMst.GetMstCat(id);
	}

	/// <summary>
	/// Moves an owned item to another place: a cage, Get (owned, not out), ...
	/// </summary>
	public void UpdateItemUseFlag(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, ORMAccess.UseFlagType useFlagType)
	{
		this.oRMAccess.UpdateDataItem(categoryType, itemNo, identityNo, useFlagType);
	}

	/// <summary>
	/// Sends one hamster's data to the game server; on success callback gets catNo, identityNo and
	/// scale. Only one request at a time: false while one is under way.
	/// </summary>
	public bool SendGetCatData(int catNo, int identityNo, int scale, ORMAccess.CategoryType categoryType, Action<int, int, int> callback)
	{
		if (this.catDataOperation != null)
		{
			return false;
		}
		this.catDataOperation = JsonManager.Create("http://203.0.113.10:8080/jewels7web/rest/user/getCatData", delegate
		{
			this.catDataOperation = null;
			callback(catNo, identityNo, scale);
		}, delegate
		{
			this.catDataOperation = null;
		}, new string[]
		{
			"device_id", Global.deviceId,
			"item_category", ((int)categoryType).ToString(),
			"item_id", catNo.ToString(),
			"identity_no", identityNo.ToString(),
			"scale", scale.ToString()
		});
		this.catDataOperation.Start();
		return true;
	}

	/// <summary>
	/// The saved points. Each number is a Tbl_Data_Int row and userName the Tbl_Data_Str row, by DataId.
	/// </summary>
	public class Data
	{
		public string userName = string.Empty;

		/// <summary>
		/// Lives left; addChance raises the refill above chanceMax.
		/// </summary>
		public int chancePoint;

		public int addChance;

		public int continuePoint;

		public int hammerPoint;

		public int rainbowPoint;

		public int bombPoint;

		public int crossPoint;

		public int movePlus;

		public int diamondPoint;

		public int coinNum;

		public int trainingExp;

		/// <summary>
		/// Stamina in seconds: StaminaTime seconds make one unit.
		/// </summary>
		public float trainingStaminaTimer;

		public int unityAdsHeartNum;

		public int unityAdsDaily;

		public int catCapacityCurrent;

		/// <summary>
		/// Seconds until new dust is made.
		/// </summary>
		public float dustTimer;

		public int dustNum;
	}

	/// <summary>
	/// The ids of the saved rows: UserName in Tbl_Data_Str, the numbers in Tbl_Data_Int.
	/// </summary>
	public enum DataId
	{
		UserName = 1,
		ChancePoint = 1,
		AddChance,
		ContinuePoint,
		HammerPoint,
		RainbowPoint,
		BombPoint,
		CrossPoint,
		MovePlus,
		DiamondPoint,
		CoinNum,
		TrainingExp,
		TrainingStaminaTimer,
		UnityAdsHeartNum,
		UnityAdsDaily,
		CatCapacityCurrent,
		DustTimer,
		DustNum
	}

	/// <summary>
	/// The StateType numbers of the counts AddDataState adds to.
	/// </summary>
	public static class EtcData
	{
		public const int StrokeCount = (int)ORMAccess.StateType.Stroke;

		public const int EatCount = (int)ORMAccess.StateType.Eat;
	}
}

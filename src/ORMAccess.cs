using System;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

/// <summary>
/// Access to the stage, saved number, saved text, score and collection tables through dbManager.
/// Every public method checks dbManager for null first; reads then return an empty object or list,
/// and writes do nothing.
/// </summary>
public class ORMAccess : MonoBehaviour
{
	private void Awake()
	{
		// The first instance persists across scenes. A duplicate destroys its GameObject, but its
		// own methods still run against its own dbManager field.
		bool flag = !ORMAccess.objCreated;
		if (flag)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			ORMAccess.objCreated = true;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Returns the first row that matches both mode and stage. A new Tbl_Stage with default field
	/// values is returned when there is no match or no dbManager, so callers never get null here.
	/// </summary>
	public Tbl_Stage GetStage(int gamemode, int stageid)
	{
		bool flag = this.dbManager == null;
		Tbl_Stage result;
		if (flag)
		{
			result = new Tbl_Stage();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Stage where Game_Mode = ? and Stage_id = ?";
			List<Tbl_Stage> list = this.dbManager.Query<Tbl_Stage>(query, new object[]
			{
				gamemode,
				stageid
			});
			// Only the first row is used if duplicates exist for the same mode and stage.
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list[0];
			}
			else
			{
				result = new Tbl_Stage();
			}
		}
		return result;
	}

	/// <summary>
	/// Returns all stages for one game mode in database order, since no ORDER BY is given. The
	/// result is never null.
	/// </summary>
	public List<Tbl_Stage> GetStageList(int gamemode)
	{
		bool flag = this.dbManager == null;
		List<Tbl_Stage> result;
		if (flag)
		{
			result = new List<Tbl_Stage>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Stage where Game_Mode = ?";
			List<Tbl_Stage> list = this.dbManager.Query<Tbl_Stage>(query, new object[]
			{
				gamemode
			});
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list;
			}
			else
			{
				result = new List<Tbl_Stage>();
			}
		}
		return result;
	}

	/// <summary>
	/// Upsert: it looks for an existing row first because INSERT alone would add a duplicate
	/// mode/stage pair.
	/// </summary>
	public void UpdateStage(int gamemode, int stage, int stagestatus)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " SELECT * FROM Tbl_Stage where Game_Mode = ? and Stage_Id = ? ";
			List<Tbl_Stage> list = this.dbManager.Query<Tbl_Stage>(query, new object[]
			{
				gamemode,
				stage
			});
			bool flag2 = list.Count > 0;
			if (flag2)
			{
				// Overwrites Stage_Data on every matching row, so duplicates stay in step.
				query = " Update Tbl_Stage set Stage_Data = ?  Where   Game_Mode = ? and Stage_Id = ?";
				this.dbManager.Execute(query, new object[]
				{
					stagestatus,
					gamemode,
					stage
				});
			}
			else
			{
				// Positional insert assumes the table has exactly three columns in the order
				// Game_Mode, Stage_Id, Stage_Data.
				query = " INSERT INTO Tbl_Stage VALUES(?, ?, ?);";
				this.dbManager.Execute(query, new object[]
				{
					gamemode,
					stage,
					stagestatus
				});
			}
		}
	}

	/// <summary>
	/// Removes every stage row for every mode. It cannot be undone.
	/// </summary>
	public void DeleteStage()
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " delete from Tbl_Stage";
			this.dbManager.Execute(query, new object[0]);
		}
	}

	/// <summary>
	/// Clears progress for one mode only. Other modes keep their rows.
	/// </summary>
	public void DeleteStageType(int gamemode)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " delete from Tbl_Stage where Game_Mode = ?";
			this.dbManager.Execute(query, new object[]
			{
				gamemode
			});
		}
	}

	/// <summary>
	/// All saved integers ordered by Id ascending, so callers may index by position only if ids are
	/// dense.
	/// </summary>
	public List<Tbl_Data_Int> GetDataInt()
	{
		bool flag = this.dbManager == null;
		List<Tbl_Data_Int> result;
		if (flag)
		{
			result = new List<Tbl_Data_Int>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Data_Int order by Id asc";
			List<Tbl_Data_Int> list = this.dbManager.Query<Tbl_Data_Int>(query, new object[0]);
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list;
			}
			else
			{
				result = new List<Tbl_Data_Int>();
			}
		}
		return result;
	}

	/// <summary>
	/// Looks up a single saved integer; a new default Tbl_Data_Int is returned when nothing
	/// matches.
	/// </summary>
	public Tbl_Data_Int GetDataInt(int id)
	{
		bool flag = this.dbManager == null;
		Tbl_Data_Int result;
		if (flag)
		{
			result = new Tbl_Data_Int();
		}
		else
		{
			// Reads from Tbl_Data, not Tbl_Data_Int, and maps the rows onto Tbl_Data_Int.
			string query = " SELECT * FROM Tbl_Data Where ID = ?";
			List<Tbl_Data_Int> list = this.dbManager.Query<Tbl_Data_Int>(query, new object[]
			{
				id
			});
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list[0];
			}
			else
			{
				result = new Tbl_Data_Int();
			}
		}
		return result;
	}

	/// <summary>
	/// Update only. If no row has this Id, nothing changes, so call InsertDataInt2 first for new
	/// ids.
	/// </summary>
	public void UpdateDataInt2(int id, int data)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " Update Tbl_Data_Int set Data = ?  Where Id = ?;";
			this.dbManager.Execute(query, new object[]
			{
				data,
				id
			});
		}
	}

	/// <summary>
	/// Plain insert with no existence check. Pair it with UpdateDataInt2 as needed.
	/// </summary>
	public void InsertDataInt2(int id, int data)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			// Two positional values: Id, then Data.
			string query = " INSERT INTO Tbl_Data_Int VALUES(?, ?);";
			this.dbManager.Execute(query, new object[]
			{
				id,
				data
			});
		}
	}

	/// <summary>
	/// All saved strings ordered by Id ascending. The result is never null.
	/// </summary>
	public List<Tbl_Data_Str> GetDataStr()
	{
		bool flag = this.dbManager == null;
		List<Tbl_Data_Str> result;
		if (flag)
		{
			result = new List<Tbl_Data_Str>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Data_Str order by Id asc";
			List<Tbl_Data_Str> list = this.dbManager.Query<Tbl_Data_Str>(query, new object[0]);
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list;
			}
			else
			{
				result = new List<Tbl_Data_Str>();
			}
		}
		return result;
	}

	/// <summary>
	/// Looks up a single saved string; a new default Tbl_Data_Str is returned when nothing matches.
	/// </summary>
	public Tbl_Data_Str GetDataStr(int id)
	{
		bool flag = this.dbManager == null;
		Tbl_Data_Str result;
		if (flag)
		{
			result = new Tbl_Data_Str();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Data_Str Where ID = ?";
			List<Tbl_Data_Str> list = this.dbManager.Query<Tbl_Data_Str>(query, new object[]
			{
				id
			});
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list[0];
			}
			else
			{
				result = new Tbl_Data_Str();
			}
		}
		return result;
	}

	/// <summary>
	/// Update only. If no row has this Id, nothing changes.
	/// </summary>
	public void UpdateDataStr2(int id, string data)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " Update Tbl_Data_Str set Data = ?  Where Id = ?";
			this.dbManager.Execute(query, new object[]
			{
				data,
				id
			});
		}
	}

	/// <summary>
	/// Plain insert with no existence check.
	/// </summary>
	public void InsertDataStr2(int id, string data)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " INSERT INTO Tbl_Data_Str VALUES(?, ?);";
			this.dbManager.Execute(query, new object[]
			{
				id,
				data
			});
		}
	}

	/// <summary>
	/// Highest score first. Every call to UpdateDataScore adds a row, so the list grows without a
	/// limit.
	/// </summary>
	public List<Tbl_Score> GetDataScore()
	{
		bool flag = this.dbManager == null;
		List<Tbl_Score> result;
		if (flag)
		{
			result = new List<Tbl_Score>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Score order by Score desc ";
			List<Tbl_Score> list = this.dbManager.Query<Tbl_Score>(query, new object[0]);
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list;
			}
			else
			{
				result = new List<Tbl_Score>();
			}
		}
		return result;
	}

	/// <summary>
	/// Always appends a new score row and never replaces an earlier one.
	/// </summary>
	public void UpdateDataScore(int score)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			// Column order: score, user name, country, local timestamp.
			string query = " INSERT INTO Tbl_Score VALUES(?, ?, ?, ?);";
			this.dbManager.Execute(query, new object[]
			{
				score,
				SaveData.instance.data.userName,
				Global.country,
				DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
			});
		}
	}

	/// <summary>
	/// Returns -1 whether or not dbManager is set.
	/// </summary>
	public int InsertDataItem(ORMAccess.CategoryType categoryType, int itemNo, int state01, int state02, int identityNo, int state04, int state05, int state06, int state07, int state08, int state09, int state10, ORMAccess.UseFlagType useFlagType)
	{
		bool flag = this.dbManager == null;
		int result;
		if (flag)
		{
			result = -1;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	public void UpdateDataItem(ORMAccess.CategoryType categoryType, int catNo, int identityNo, ORMAccess.UseFlagType useFlagType)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UpdateDataItem(ORMAccess.CategoryType categoryType, int catNo, int identityNo, ORMAccess.UseFlagType useFlagType, ORMAccess.State05Type state05Type)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UpdateDataItem(ORMAccess.CategoryType categoryType, int catNo, int identityNo, ORMAccess.UseFlagType useFlagType, int x, int y, int f)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public int AddDataState(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int stateNo, int value)
	{
		bool flag = this.dbManager == null;
		int result;
		if (flag)
		{
			result = -1;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	public void UpdateDataState(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int stateNo, int value)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UpdateDataState(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int state04, int stateNo, int value)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UpdateName(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, string name)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UpdatePosition(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, Vector2 pos, ORMAccess.State05Type state05Type)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UpdateRestTime(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int restTime, ORMAccess.UseFlagType useFlagType)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UpdateSkillRestTime(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int restTime)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	public void UnlockSkill(ORMAccess.CategoryType categoryType, int itemNo, int identityNo)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	/// <summary>
	/// Returns an empty list on both branches.
	/// </summary>
	public List<Tbl_User_Item> GetDataItemList(ORMAccess.CategoryType categoryID)
	{
		bool flag = this.dbManager == null;
		List<Tbl_User_Item> result;
		if (flag)
		{
			result = new List<Tbl_User_Item>();
		}
		else
		{
			result = new List<Tbl_User_Item>();
		}
		return result;
	}

	public List<Tbl_User_Item> GetDataItemList(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		bool flag = this.dbManager == null;
		List<Tbl_User_Item> result;
		if (flag)
		{
			result = new List<Tbl_User_Item>();
		}
		else
		{
			result = new List<Tbl_User_Item>();
		}
		return result;
	}

	/// <summary>
	/// Always returns -1.
	/// </summary>
	public int GetDataItemOneId(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		return -1;
	}

	public int GetDataItemRandomOneId(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		List<Tbl_User_Item> dataItemList = this.GetDataItemList(categoryID, useFlagType);
		return -1;
	}

	public Tbl_User_Item GetDataItemOne(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		List<Tbl_User_Item> dataItemList = this.GetDataItemList(categoryID, useFlagType);
		return null;
	}

	/// <summary>
	/// Returns null on both branches.
	/// </summary>
	public Tbl_User_Item GetDataItemOne(ORMAccess.CategoryType categoryType, int catNo, int identityNo)
	{
		bool flag = this.dbManager == null;
		Tbl_User_Item result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Returns null rather than an empty list, so callers must null-check this overload.
	/// </summary>
	public List<Tbl_User_Item> GetDataItemList(ORMAccess.CategoryType categoryType, int catNo)
	{
		bool flag = this.dbManager == null;
		List<Tbl_User_Item> result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = null;
		}
		return result;
	}

	public void DeleteUserItem()
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
		}
	}

	/// <summary>
	/// Reuses the Tbl_Data_Int shape, so Tbl_User_Collection must have the same Id and Data
	/// columns.
	/// </summary>
	public List<Tbl_Data_Int> GetDataCollection()
	{
		bool flag = this.dbManager == null;
		List<Tbl_Data_Int> result;
		if (flag)
		{
			result = new List<Tbl_Data_Int>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_User_Collection order by Id asc";
			List<Tbl_Data_Int> list = this.dbManager.Query<Tbl_Data_Int>(query, new object[0]);
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list;
			}
			else
			{
				result = new List<Tbl_Data_Int>();
			}
		}
		return result;
	}

	/// <summary>
	/// Update only. A missing Id changes nothing.
	/// </summary>
	public void UpdateDataCollection(int id, int data)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " Update Tbl_User_Collection set Data = ?  Where Id = ?;";
			this.dbManager.Execute(query, new object[]
			{
				data,
				id
			});
		}
	}

	private static bool objCreated;

	public SimpleSQLManager dbManager;

	/// <summary>
	/// Values start at 1. Max is one past the last real category and can serve as a loop bound.
	/// </summary>
	public enum CategoryType
	{
		Cat = 1,
		Bed,
		Bowl,
		Pool,
		Ground,
		Toy,
		Food,
		BackGround,
		Fence,
		Hurdle,
		Decoration,
		Wheel,
		Slide,
		Max
	}

	public enum StateType
	{
		Stroke = 1,
		Eat,
		IdentityNo,
		Scale,
		CoupleTime,
		SkillTime
	}

	/// <summary>
	/// Negative values are states; values from 0 upward are slots, starting with Cage1 at 0.
	/// </summary>
	public enum UseFlagType
	{
		Sell = -5,
		CouplingEnd = -4,
		Coupling = -3,
		Waiting = -2,
		Get = -1,
		Cage1 = 0
	}

	/// <summary>
	/// Implicit values: NotUse 0, Use 1, LastUse 2.
	/// </summary>
	public enum State05Type
	{
		NotUse,
		Use,
		LastUse
	}
}

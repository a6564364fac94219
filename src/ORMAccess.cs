/*
 * Stores player data in SQLite through the SimpleSQLManager in dbManager, turning each call into
 * one or two parameterised statements. Awake keeps the first instance alive across scene loads and
 * destroys any later copy. Item rows are found by three keys together: category, item_id and
 * state03. The write methods change every row that matches all three. The enums give the numbers
 * stored in those columns, and the state methods turn a StateType number into a column name such
 * as state05.
 */
using System;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

/// <summary>
/// Access to the stage, saved number, saved text, score, collection and user item tables through
/// dbManager. Every public method checks dbManager for null first; reads then return an empty
/// object or list (or the null or -1 their comments give), and writes do nothing.
/// </summary>
public class ORMAccess : MonoBehaviour
{
	/// <summary>
	/// The static objCreated flag is shared by all ORMAccess objects, so when several scenes each
	/// hold one, only the first to wake survives.
	/// </summary>
	private void Awake()
	{
		if (!ORMAccess.objCreated)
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
	/// Returns the first row that matches both game mode and stage id, or a new empty Tbl_Stage
	/// when none matches, so this method never returns null.
	/// </summary>
	public Tbl_Stage GetStage(int gamemode, int stageid)
	{
		Tbl_Stage result;
		if (this.dbManager == null)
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
			if (list.Count >= 1)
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
	/// An empty query result is replaced by a new list, so callers can iterate the result without a
	/// null check.
	/// </summary>
	public List<Tbl_Stage> GetStageList(int gamemode)
	{
		List<Tbl_Stage> result;
		if (this.dbManager == null)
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
			if (list.Count >= 1)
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
	/// Works as an upsert: it looks the row up first, then updates Stage_Data in place or inserts a
	/// new row.
	/// </summary>
	public void UpdateStage(int gamemode, int stage, int stagestatus)
	{
		if (this.dbManager != null)
		{
			string query = " SELECT * FROM Tbl_Stage where Game_Mode = ? and Stage_Id = ? ";
			List<Tbl_Stage> list = this.dbManager.Query<Tbl_Stage>(query, new object[]
			{
				gamemode,
				stage
			});
			if (list.Count > 0)
			{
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
				// The VALUES list names no columns, so the table's columns must be in the order
				// Game_Mode, Stage_Id, Stage_Data for the three values to land correctly.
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
	/// Empties Tbl_Stage for every game mode; DeleteStageType limits the delete to one mode.
	/// </summary>
	public void DeleteStage()
	{
		if (this.dbManager != null)
		{
			string query = " delete from Tbl_Stage";
			this.dbManager.Execute(query, new object[0]);
		}
	}

	public void DeleteStageType(int gamemode)
	{
		if (this.dbManager != null)
		{
			string query = " delete from Tbl_Stage where Game_Mode = ?";
			this.dbManager.Execute(query, new object[]
			{
				gamemode
			});
		}
	}

	/// <summary>
	/// All rows in ascending Id order, or a new list when the table is empty.
	/// </summary>
	public List<Tbl_Data_Int> GetDataInt()
	{
		List<Tbl_Data_Int> result;
		if (this.dbManager == null)
		{
			result = new List<Tbl_Data_Int>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Data_Int order by Id asc";
			List<Tbl_Data_Int> list = this.dbManager.Query<Tbl_Data_Int>(query, new object[0]);
			if (list.Count >= 1)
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
	/// Returns the first row found for id, or a new Tbl_Data_Int when no row matches or there is no
	/// dbManager.
	/// </summary>
	public Tbl_Data_Int GetDataInt(int id)
	{
		Tbl_Data_Int result;
		if (this.dbManager == null)
		{
			result = new Tbl_Data_Int();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Data Where ID = ?";
			List<Tbl_Data_Int> list = this.dbManager.Query<Tbl_Data_Int>(query, new object[]
			{
				id
			});
			if (list.Count >= 1)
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
	/// Only updates; when no row has this Id nothing changes, so the row must first be added with
	/// InsertDataInt2.
	/// </summary>
	public void UpdateDataInt2(int id, int data)
	{
		if (this.dbManager != null)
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
	/// Unlike UpdateStage, it does no lookup first, so the caller decides whether to insert here or
	/// update with UpdateDataInt2.
	/// </summary>
	public void InsertDataInt2(int id, int data)
	{
		if (this.dbManager != null)
		{
			string query = " INSERT INTO Tbl_Data_Int VALUES(?, ?);";
			this.dbManager.Execute(query, new object[]
			{
				id,
				data
			});
		}
	}

	public List<Tbl_Data_Str> GetDataStr()
	{
		List<Tbl_Data_Str> result;
		if (this.dbManager == null)
		{
			result = new List<Tbl_Data_Str>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Data_Str order by Id asc";
			List<Tbl_Data_Str> list = this.dbManager.Query<Tbl_Data_Str>(query, new object[0]);
			if (list.Count >= 1)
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
	/// Returns the first row for id, or a new Tbl_Data_Str when none matches.
	/// </summary>
	public Tbl_Data_Str GetDataStr(int id)
	{
		Tbl_Data_Str result;
		if (this.dbManager == null)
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
			if (list.Count >= 1)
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
	/// Affects no row when the Id is absent; InsertDataStr2 creates it.
	/// </summary>
	public void UpdateDataStr2(int id, string data)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_Data_Str set Data = ?  Where Id = ?";
			this.dbManager.Execute(query, new object[]
			{
				data,
				id
			});
		}
	}

	public void InsertDataStr2(int id, string data)
	{
		if (this.dbManager != null)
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
	/// Highest score first.
	/// </summary>
	public List<Tbl_Score> GetDataScore()
	{
		List<Tbl_Score> result;
		if (this.dbManager == null)
		{
			result = new List<Tbl_Score>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_Score order by Score desc ";
			List<Tbl_Score> list = this.dbManager.Query<Tbl_Score>(query, new object[0]);
			if (list.Count >= 1)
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
	/// Each call adds a new score row and never changes an existing one. SaveData.instance is
	/// dereferenced, so it must be set before this runs. The time is the local clock formatted as
	/// yyyy-MM-dd HH:mm:ss.
	/// </summary>
	public void UpdateDataScore(int score)
	{
		if (this.dbManager != null)
		{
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
	/// Adds one hamster or furniture row and returns its new row id, or -1 without dbManager.
	/// </summary>
	public int InsertDataItem(ORMAccess.CategoryType categoryType, int itemNo, int state01, int state02, int identityNo, int state04, int state05, int state06, int state07, int state08, int state09, int state10, ORMAccess.UseFlagType useFlagType)
	{
		int result;
		if (this.dbManager == null)
		{
			result = -1;
		}
		else
		{
			// identityNo goes into state03, the column every later lookup uses to tell rows with
			// the same category and item_id apart.
			string query = " INSERT INTO Tbl_User_Item (category, item_id, state01, state02, state03, state04, state05, state06, state07, state08, state09, state10, use_flag) VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?);";
			this.dbManager.Execute(query, new object[]
			{
				(int)categoryType,
				itemNo,
				state01,
				state02,
				identityNo,
				state04,
				state05,
				state06,
				state07,
				state08,
				state09,
				state10,
				(int)useFlagType
			});
			// last_insert_rowid() is SQLite's rowid of the latest insert on this connection, so
			// reading it right after Execute gives the id of the row just added.
			result = this.dbManager.Query<Tbl_User_Item>(" SELECT * FROM Tbl_User_Item where id = last_insert_rowid()", new object[0])[0].id;
		}
		return result;
	}

	/// <summary>
	/// The Update* methods below change the row of one item: category, item_id (catNo or itemNo) and
	/// identityNo (state03). This one moves it to another use flag (a cage, Get, Sell, ...).
	/// </summary>
	public void UpdateDataItem(ORMAccess.CategoryType categoryType, int catNo, int identityNo, ORMAccess.UseFlagType useFlagType)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Item set use_flag = ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				(int)useFlagType,
				(int)categoryType,
				catNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// Same as the overload above, but also writes state05 as a State05Type number: NotUse is 0,
	/// Use 1 and LastUse 2.
	/// </summary>
	public void UpdateDataItem(ORMAccess.CategoryType categoryType, int catNo, int identityNo, ORMAccess.UseFlagType useFlagType, ORMAccess.State05Type state05Type)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Item set use_flag = ?, state05 = ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				(int)useFlagType,
				(int)state05Type,
				(int)categoryType,
				catNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// Sets the use flag and the x, y and f columns in one statement, so they cannot be left out of
	/// step by a second write.
	/// </summary>
	public void UpdateDataItem(ORMAccess.CategoryType categoryType, int catNo, int identityNo, ORMAccess.UseFlagType useFlagType, int x, int y, int f)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Item set use_flag = ?, x = ?, y = ?, f = ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				(int)useFlagType,
				x,
				y,
				f,
				(int)categoryType,
				catNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// Adds value to the state column stateNo (a StateType number, 1 to 10) and returns the new
	/// value, or -1 when the item has no row or there is no dbManager.
	/// </summary>
	public int AddDataState(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int stateNo, int value)
	{
		int result;
		if (this.dbManager == null)
		{
			result = -1;
		}
		else
		{
			// stateNo is formatted with two digits, so 5 gives state05 and 10 gives state10. The
			// name is pasted into the SQL text because SQLite cannot bind a column name as a
			// parameter.
			string column = "state" + stateNo.ToString("00");
			// The addition happens in SQL on the stored value. For example, state01 holding 3 with
			// value 2 becomes 5.
			string query = " Update Tbl_User_Item set " + column + " = " + column + " + ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				value,
				(int)categoryType,
				itemNo,
				identityNo
			});
			// The column is read back under the name state01, whatever its number.
			query = " SELECT " + column + " AS state01 FROM Tbl_User_Item where category = ? and item_id = ? and state03 = ?";
			List<Tbl_User_Item> list = this.dbManager.Query<Tbl_User_Item>(query, new object[]
			{
				(int)categoryType,
				itemNo,
				identityNo
			});
			// When several rows share category, item_id and state03, all of them were incremented,
			// but only the first row's value is returned.
			result = (list.Count >= 1) ? list[0].state01 : -1;
		}
		return result;
	}

	/// <summary>
	/// Sets the state column stateNo (1 to 10) to value.
	/// </summary>
	public void UpdateDataState(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int stateNo, int value)
	{
		if (this.dbManager != null)
		{
			// Builds the column name the same way as AddDataState; for example, StateType.Scale is
			// 4, so stateNo 4 writes state04.
			string query = " Update Tbl_User_Item set state" + stateNo.ToString("00") + " = ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				value,
				(int)categoryType,
				itemNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// As above, only on the row whose scale (state04) is also state04.
	/// </summary>
	public void UpdateDataState(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int state04, int stateNo, int value)
	{
		if (this.dbManager != null)
		{
			// The extra state04 filter narrows the match when several rows share the same
			// identityNo.
			string query = " Update Tbl_User_Item set state" + stateNo.ToString("00") + " = ? where category = ? and item_id = ? and state03 = ? and state04 = ?";
			this.dbManager.Execute(query, new object[]
			{
				value,
				(int)categoryType,
				itemNo,
				identityNo,
				state04
			});
		}
	}

	/// <summary>
	/// Writes the name column of every row matching the three keys.
	/// </summary>
	public void UpdateName(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, string name)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Item set name = ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				name,
				(int)categoryType,
				itemNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// Keeps the furniture's position in x and y and its State05Type in state05.
	/// </summary>
	public void UpdatePosition(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, Vector2 pos, ORMAccess.State05Type state05Type)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Item set x = ?, y = ?, state05 = ? where category = ? and item_id = ? and state03 = ?";
			// The Vector2 coordinates are cast to int, which drops the fraction toward zero: 12.7
			// is stored as 12 and -3.4 as -3.
			this.dbManager.Execute(query, new object[]
			{
				(int)pos.x,
				(int)pos.y,
				(int)state05Type,
				(int)categoryType,
				itemNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// The couple rest time is state05 (StateType.CoupleTime).
	/// </summary>
	public void UpdateRestTime(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int restTime, ORMAccess.UseFlagType useFlagType)
	{
		if (this.dbManager != null)
		{
			// The rest time and the new use flag are written together in one statement.
			string query = " Update Tbl_User_Item set state05 = ?, use_flag = ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				restTime,
				(int)useFlagType,
				(int)categoryType,
				itemNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// The skill rest time is state06 (StateType.SkillTime).
	/// </summary>
	public void UpdateSkillRestTime(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, int restTime)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Item set state06 = ? where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				restTime,
				(int)categoryType,
				itemNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// An unlocked skill has state07 set to 1.
	/// </summary>
	public void UnlockSkill(ORMAccess.CategoryType categoryType, int itemNo, int identityNo)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Item set state07 = 1 where category = ? and item_id = ? and state03 = ?";
			this.dbManager.Execute(query, new object[]
			{
				(int)categoryType,
				itemNo,
				identityNo
			});
		}
	}

	/// <summary>
	/// Every row of one category in id order. The result is never null.
	/// </summary>
	public List<Tbl_User_Item> GetDataItemList(ORMAccess.CategoryType categoryID)
	{
		List<Tbl_User_Item> result;
		if (this.dbManager == null)
		{
			result = new List<Tbl_User_Item>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_User_Item where category = ? order by id asc";
			// The Query result is returned as it is, with no emptiness check.
			result = this.dbManager.Query<Tbl_User_Item>(query, new object[]
			{
				(int)categoryID
			});
		}
		return result;
	}

	/// <summary>
	/// Rows of one category with one use flag, such as use_flag 0 for Cage1 or -5 for Sell, in id
	/// order.
	/// </summary>
	public List<Tbl_User_Item> GetDataItemList(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		List<Tbl_User_Item> result;
		if (this.dbManager == null)
		{
			result = new List<Tbl_User_Item>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_User_Item where category = ? and use_flag = ? order by id asc";
			result = this.dbManager.Query<Tbl_User_Item>(query, new object[]
			{
				(int)categoryID,
				(int)useFlagType
			});
		}
		return result;
	}

	/// <summary>
	/// The item_id of the first row with this use flag, or -1 when there is none.
	/// </summary>
	public int GetDataItemOneId(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		List<Tbl_User_Item> dataItemList = this.GetDataItemList(categoryID, useFlagType);
		return (dataItemList.Count >= 1) ? dataItemList[0].item_id : -1;
	}

	public int GetDataItemRandomOneId(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		List<Tbl_User_Item> dataItemList = this.GetDataItemList(categoryID, useFlagType);
		// UnityEngine.Random.Range with int arguments excludes the upper bound, so with 3 rows the
		// index is 0, 1 or 2.
		return (dataItemList.Count >= 1) ? dataItemList[UnityEngine.Random.Range(0, dataItemList.Count)].item_id : -1;
	}

	/// <summary>
	/// The first row in id order with this use flag, or null when there is none; without dbManager
	/// the empty list also gives null.
	/// </summary>
	public Tbl_User_Item GetDataItemOne(ORMAccess.CategoryType categoryID, ORMAccess.UseFlagType useFlagType)
	{
		List<Tbl_User_Item> dataItemList = this.GetDataItemList(categoryID, useFlagType);
		return (dataItemList.Count >= 1) ? dataItemList[0] : null;
	}

	/// <summary>
	/// The row of one item by number and identityNo, or null when there is none or no dbManager.
	/// </summary>
	public Tbl_User_Item GetDataItemOne(ORMAccess.CategoryType categoryType, int catNo, int identityNo)
	{
		Tbl_User_Item result;
		if (this.dbManager == null)
		{
			result = null;
		}
		else
		{
			string query = " SELECT * FROM Tbl_User_Item where category = ? and item_id = ? and state03 = ?";
			List<Tbl_User_Item> list = this.dbManager.Query<Tbl_User_Item>(query, new object[]
			{
				(int)categoryType,
				catNo,
				identityNo
			});
			result = (list.Count >= 1) ? list[0] : null;
		}
		return result;
	}

	/// <summary>
	/// Every row of one item number in id order. Without dbManager this returns null rather than an
	/// empty list, so callers must null-check this overload.
	/// </summary>
	public List<Tbl_User_Item> GetDataItemList(ORMAccess.CategoryType categoryType, int catNo)
	{
		List<Tbl_User_Item> result;
		if (this.dbManager == null)
		{
			result = null;
		}
		else
		{
			string query = " SELECT * FROM Tbl_User_Item where category = ? and item_id = ? order by id asc";
			result = this.dbManager.Query<Tbl_User_Item>(query, new object[]
			{
				(int)categoryType,
				catNo
			});
		}
		return result;
	}

	/// <summary>
	/// Removes every hamster and furniture row. It cannot be undone.
	/// </summary>
	public void DeleteUserItem()
	{
		if (this.dbManager != null)
		{
			string query = " delete from Tbl_User_Item";
			this.dbManager.Execute(query, new object[0]);
		}
	}

	/// <summary>
	/// Tbl_User_Collection rows are read through Tbl_Data_Int, the same Id and Data shape that
	/// UpdateDataCollection writes.
	/// </summary>
	public List<Tbl_Data_Int> GetDataCollection()
	{
		List<Tbl_Data_Int> result;
		if (this.dbManager == null)
		{
			result = new List<Tbl_Data_Int>();
		}
		else
		{
			string query = " SELECT * FROM Tbl_User_Collection order by Id asc";
			List<Tbl_Data_Int> list = this.dbManager.Query<Tbl_Data_Int>(query, new object[0]);
			if (list.Count >= 1)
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
	/// Only updates; an Id with no row stays absent.
	/// </summary>
	public void UpdateDataCollection(int id, int data)
	{
		if (this.dbManager != null)
		{
			string query = " Update Tbl_User_Collection set Data = ?  Where Id = ?;";
			this.dbManager.Execute(query, new object[]
			{
				data,
				id
			});
		}
	}

	/// <summary>
	/// Set once by the first Awake and never reset in this class.
	/// </summary>
	private static bool objCreated;

	/// <summary>
	/// Every query goes through this manager; nothing in this class assigns it.
	/// </summary>
	public SimpleSQLManager dbManager;

	/// <summary>
	/// Stored as its int in the category column: Cat is 1, Bed 2 and so on up to Slide 13, with Max
	/// 14.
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

	/// <summary>
	/// Each number names a stateNN column: Stroke is state01, Eat state02, IdentityNo state03,
	/// Scale state04, CoupleTime state05 and SkillTime state06.
	/// </summary>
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
	/// Stored as an int in use_flag: Sell is -5, CouplingEnd -4, Coupling -3, Waiting -2, Get -1
	/// and Cage1 0.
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
	/// Written to state05 by UpdatePosition and by the five-argument UpdateDataItem.
	/// </summary>
	public enum State05Type
	{
		NotUse,
		Use,
		LastUse
	}
}

/*
 * Reads the user, hamster and item tables through dbManager, each with a single unfiltered SELECT.
 * Awake keeps the first instance across scene loads and destroys later copies. Only reads are
 * shown here, so these tables are never changed by this class.
 */
using System;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

public class ORMAccessHamster : MonoBehaviour
{
	private void Awake()
	{
		if (!ORMAccessHamster.objCreated)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			ORMAccessHamster.objCreated = true;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Without dbManager a new empty tbl_user comes back, but an empty table gives null, so callers
	/// must handle both results. With several rows, only the first is returned.
	/// </summary>
	public tbl_user GetUser()
	{
		tbl_user result;
		if (this.dbManager == null)
		{
			result = new tbl_user();
		}
		else
		{
			string query = " SELECT * FROM tbl_user;";
			List<tbl_user> list = this.dbManager.Query<tbl_user>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list[0];
			}
			else
			{
				result = null;
			}
		}
		return result;
	}

	public List<tbl_user_hamster> GetHamsterList()
	{
		List<tbl_user_hamster> result;
		if (this.dbManager == null)
		{
			result = new List<tbl_user_hamster>();
		}
		else
		{
			string query = " SELECT * FROM tbl_user_hamster;";
			List<tbl_user_hamster> list = this.dbManager.Query<tbl_user_hamster>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<tbl_user_hamster>();
			}
		}
		return result;
	}

	/// <summary>
	/// Rows of tbl_user_item come back as tbl_user_item_old objects; an empty table or a missing
	/// dbManager gives a new empty list.
	/// </summary>
	public List<tbl_user_item_old> GetItemList()
	{
		List<tbl_user_item_old> result;
		if (this.dbManager == null)
		{
			result = new List<tbl_user_item_old>();
		}
		else
		{
			string query = " SELECT * FROM tbl_user_item;";
			List<tbl_user_item_old> list = this.dbManager.Query<tbl_user_item_old>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<tbl_user_item_old>();
			}
		}
		return result;
	}

	private static bool objCreated;

	public SimpleSQLManager dbManager;
}

using System;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

/// <summary>
/// Stores one device identifier in the single row with id 1 of tbl_device_id.
/// </summary>
public class ORMAccessDeviceId : MonoBehaviour
{
	private void Awake()
	{
		bool flag = !ORMAccessDeviceId.objCreated;
		if (flag)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			ORMAccessDeviceId.objCreated = true;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Insert with a fixed id of 1. On a primary key, a second call fails, so use UpdateDeviceId
	/// after the first save.
	/// </summary>
	public void InsertDeviceId(string deviceId)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = "insert into tbl_device_id (id, device_id) values (1, ?);";
			this.dbManager.Execute(query, new object[]
			{
				deviceId
			});
		}
	}

	/// <summary>
	/// Changes only row 1. If that row was never inserted, this has no effect.
	/// </summary>
	public void UpdateDeviceId(string deviceId)
	{
		bool flag = this.dbManager == null;
		if (!flag)
		{
			string query = " Update tbl_device_id set device_id = ? where id = 1;";
			this.dbManager.Execute(query, new object[]
			{
				deviceId
			});
		}
	}

	/// <summary>
	/// Returns string.Empty when the row or dbManager is missing, so an empty result means "not
	/// stored yet".
	/// </summary>
	public string GetDeviceId()
	{
		bool flag = this.dbManager == null;
		string result;
		if (flag)
		{
			result = string.Empty;
		}
		else
		{
			string query = " SELECT * FROM tbl_device_id where id = 1;";
			List<tbl_device_id> list = this.dbManager.Query<tbl_device_id>(query, new object[0]);
			bool flag2 = list.Count >= 1;
			if (flag2)
			{
				result = list[0].device_id;
			}
			else
			{
				result = string.Empty;
			}
		}
		return result;
	}

	private static bool objCreated;

	public SimpleSQLManager dbManager;
}

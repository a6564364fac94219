/*
 * Keeps one device id string in tbl_device_id, in the row whose id is 1. InsertDeviceId creates
 * that row and UpdateDeviceId changes it; an update does nothing until the row exists. GetDeviceId
 * returns string.Empty when the row or dbManager is missing. Awake keeps only the first instance
 * across scene loads.
 */
using System;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

public class ORMAccessDeviceId : MonoBehaviour
{
	private void Awake()
	{
		if (!ORMAccessDeviceId.objCreated)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			ORMAccessDeviceId.objCreated = true;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void InsertDeviceId(string deviceId)
	{
		if (this.dbManager != null)
		{
			string query = "insert into tbl_device_id (id, device_id) values (1, ?);";
			this.dbManager.Execute(query, new object[]
			{
				deviceId
			});
		}
	}

	public void UpdateDeviceId(string deviceId)
	{
		if (this.dbManager != null)
		{
			string query = " Update tbl_device_id set device_id = ? where id = 1;";
			this.dbManager.Execute(query, new object[]
			{
				deviceId
			});
		}
	}

	public string GetDeviceId()
	{
		string result;
		if (this.dbManager == null)
		{
			result = string.Empty;
		}
		else
		{
			// The id 1 is fixed here, so only that row is ever read.
			string query = " SELECT * FROM tbl_device_id where id = 1;";
			List<tbl_device_id> list = this.dbManager.Query<tbl_device_id>(query, new object[0]);
			if (list.Count >= 1)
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

// Stand-in for SimpleSQL's SimpleSQLManager: one SQLite database file handed on to sqlite-net-pcl.
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
	public class SimpleSQLManager : MonoBehaviour
	{
		/// <summary>The bundled database image; its name names the file.</summary>
		public TextAsset databaseFile;

		SQLiteConnection connection;

		/// <summary>Opened on first use, so a copy made earlier in some Awake (ORMAccessMst) is what gets opened.
		/// The file is written from databaseFile when it is missing.</summary>
		SQLiteConnection Connection
		{
			get
			{
				if (connection == null)
				{
					string folder = Application.persistentDataPath.Replace("files", "DB");
					string path = folder + "/" + databaseFile.name + ".bytes";
					if (!File.Exists(path))
					{
						Directory.CreateDirectory(folder);
						File.WriteAllBytes(path, databaseFile.bytes);
					}
					connection = new SQLiteConnection(path);
				}
				return connection;
			}
		}

		public List<T> Query<T>(string sql, params object[] args) where T : new()
		{
			return Connection.Query<T>(sql, args);
		}

		public int Execute(string sql, params object[] args)
		{
			return Connection.Execute(sql, args);
		}
	}
}

/*
 * Reads the master tables mst_cat, mst_level, mst_skill, mst_mix, mst_stage_coin, mst_training and
 * mst_collection through dbManager. Awake keeps the first instance across scene loads. While the
 * stored DBVer is below 5, Awake also rewrites the database file on disk with the bytes of the
 * database TextAsset. Every Get*All method except GetMstCatStageConditionAll checks dbManager for
 * null; the other readers call it directly, so they need it set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SimpleSQL;
using UnityEngine;

public class ORMAccessMst : MonoBehaviour
{
	private void Awake()
	{
		if (!ORMAccessMst.objCreated)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			ORMAccessMst.objCreated = true;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// This check runs in both branches, so a copy destroyed above still runs it. DBVer
		// defaults to 1 when the key is unset, so a fresh install also copies. The key is set to 5
		// before the copy, so the copy is tried once even if it fails.
		if (PlayerPrefs.GetInt("DBVer", 1) < 5)
		{
			PlayerPrefs.SetInt("DBVer", 5);
			string path = string.Empty;
			// Every "files" in persistentDataPath is replaced by "DB", so a path ending x/files
			// becomes x/DB.
			path = Application.persistentDataPath.Replace("files", "DB");
			// The file name is the TextAsset's name plus .bytes; for example, an asset named
			// master gives master.bytes.
			string path2 = path + "/" + this.database.name + ".bytes";
			this.FileCopy(path2, this.database.bytes);
		}
	}

	/// <summary>
	/// Returns the first row with this id, or a new Mst_Cat whose id is 0 when none matches.
	/// </summary>
	public Mst_Cat GetMstCat(int catid)
	{
		string query = " SELECT * FROM mst_cat where id = ?";
		List<Mst_Cat> list = this.dbManager.Query<Mst_Cat>(query, new object[]
		{
			catid
		});
		Mst_Cat result;
		if (list.Count >= 1)
		{
			result = list[0];
		}
		else
		{
			result = new Mst_Cat();
		}
		return result;
	}

	public List<Mst_Cat> GetMstCatAll()
	{
		List<Mst_Cat> result;
		if (this.dbManager == null)
		{
			result = new List<Mst_Cat>();
		}
		else
		{
			string query = " SELECT * FROM mst_cat";
			List<Mst_Cat> list = this.dbManager.Query<Mst_Cat>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<Mst_Cat>();
			}
		}
		return result;
	}

	public List<Mst_Cat> GetMstCatStageCondition()
	{
		// Concatenating 0 gives WHERE stage_no >= 0, so rows with a negative stage_no are left
		// out.
		string query = " SELECT * FROM mst_cat WHERE stage_no >= " + 0;
		List<Mst_Cat> list = this.dbManager.Query<Mst_Cat>(query, new object[0]);
		List<Mst_Cat> result;
		if (list.Count >= 1)
		{
			result = list;
		}
		else
		{
			result = new List<Mst_Cat>();
		}
		return result;
	}

	/// <summary>
	/// Only the first cat for the stage, or null; GetMstCatStageConditionAll returns every match.
	/// </summary>
	public Mst_Cat GetMstCatStageCondition(int stageNo)
	{
		string query = " SELECT * FROM mst_cat WHERE stage_no = ?";
		List<Mst_Cat> list = this.dbManager.Query<Mst_Cat>(query, new object[]
		{
			stageNo
		});
		Mst_Cat result;
		if (list.Count >= 1)
		{
			result = list[0];
		}
		else
		{
			result = null;
		}
		return result;
	}

	public List<Mst_Cat> GetMstCatStageConditionAll(int stageNo)
	{
		string query = " SELECT * FROM mst_cat WHERE stage_no = ?";
		List<Mst_Cat> list = this.dbManager.Query<Mst_Cat>(query, new object[]
		{
			stageNo
		});
		List<Mst_Cat> result;
		if (list.Count >= 1)
		{
			result = list;
		}
		else
		{
			result = new List<Mst_Cat>();
		}
		return result;
	}

	/// <summary>
	/// Returns null when no level matches, unlike GetMstCat, which returns a new object.
	/// </summary>
	public Mst_Level GetMstLevel(int level)
	{
		string query = " SELECT * FROM mst_level where id = ?";
		List<Mst_Level> list = this.dbManager.Query<Mst_Level>(query, new object[]
		{
			level
		});
		Mst_Level result;
		if (list.Count >= 1)
		{
			result = list[0];
		}
		else
		{
			result = null;
		}
		return result;
	}

	public List<Mst_Level> GetMstLevelAll()
	{
		List<Mst_Level> result;
		if (this.dbManager == null)
		{
			result = new List<Mst_Level>();
		}
		else
		{
			string query = " SELECT * FROM mst_level order by id asc";
			List<Mst_Level> list = this.dbManager.Query<Mst_Level>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<Mst_Level>();
			}
		}
		return result;
	}

	public List<Mst_Skill> GetMstSkillAll()
	{
		List<Mst_Skill> result;
		if (this.dbManager == null)
		{
			result = new List<Mst_Skill>();
		}
		else
		{
			string query = " SELECT * FROM mst_skill order by id asc";
			List<Mst_Skill> list = this.dbManager.Query<Mst_Skill>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<Mst_Skill>();
			}
		}
		return result;
	}

	/// <summary>
	/// Returns null when the skill id is absent.
	/// </summary>
	public Mst_Skill GetMstSkill(int id)
	{
		string query = " SELECT * FROM mst_skill where id = ?";
		List<Mst_Skill> list = this.dbManager.Query<Mst_Skill>(query, new object[]
		{
			id
		});
		Mst_Skill result;
		if (list.Count >= 1)
		{
			result = list[0];
		}
		else
		{
			result = null;
		}
		return result;
	}

	public List<Mst_Mix> GetMstMixAll()
	{
		List<Mst_Mix> result;
		if (this.dbManager == null)
		{
			result = new List<Mst_Mix>();
		}
		else
		{
			string query = " SELECT * FROM mst_mix order by id asc";
			List<Mst_Mix> list = this.dbManager.Query<Mst_Mix>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<Mst_Mix>();
			}
		}
		return result;
	}

	/// <summary>
	/// Returns null when no mix row has this id.
	/// </summary>
	public Mst_Mix GetMstMix(int id)
	{
		string query = " SELECT * FROM mst_mix where id = ?";
		List<Mst_Mix> list = this.dbManager.Query<Mst_Mix>(query, new object[]
		{
			id
		});
		Mst_Mix result;
		if (list.Count >= 1)
		{
			result = list[0];
		}
		else
		{
			result = null;
		}
		return result;
	}

	public List<Mst_Stage_Coin> GetMstStageCoinAll()
	{
		List<Mst_Stage_Coin> result;
		if (this.dbManager == null)
		{
			result = new List<Mst_Stage_Coin>();
		}
		else
		{
			string query = " SELECT * FROM mst_stage_coin order by id asc";
			List<Mst_Stage_Coin> list = this.dbManager.Query<Mst_Stage_Coin>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<Mst_Stage_Coin>();
			}
		}
		return result;
	}

	/// <summary>
	/// Returns null when the training id is absent.
	/// </summary>
	public Mst_Training GetMstTraining(int id)
	{
		string query = " SELECT * FROM mst_training where id = ?";
		List<Mst_Training> list = this.dbManager.Query<Mst_Training>(query, new object[]
		{
			id
		});
		Mst_Training result;
		if (list.Count >= 1)
		{
			result = list[0];
		}
		else
		{
			result = null;
		}
		return result;
	}

	public List<Mst_Training> GetMstTrainingAll()
	{
		List<Mst_Training> result;
		if (this.dbManager == null)
		{
			result = new List<Mst_Training>();
		}
		else
		{
			string query = " SELECT * FROM mst_training order by id asc";
			List<Mst_Training> list = this.dbManager.Query<Mst_Training>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<Mst_Training>();
			}
		}
		return result;
	}

	/// <summary>
	/// Returns null when no collection row has this id.
	/// </summary>
	public Mst_Collection GetMstCollection(int id)
	{
		string query = " SELECT * FROM mst_collection where id = ?";
		List<Mst_Collection> list = this.dbManager.Query<Mst_Collection>(query, new object[]
		{
			id
		});
		Mst_Collection result;
		if (list.Count >= 1)
		{
			result = list[0];
		}
		else
		{
			result = null;
		}
		return result;
	}

	public List<Mst_Collection> GetMstCollectionAll()
	{
		List<Mst_Collection> result;
		if (this.dbManager == null)
		{
			result = new List<Mst_Collection>();
		}
		else
		{
			string query = " SELECT * FROM mst_collection order by id asc";
			List<Mst_Collection> list = this.dbManager.Query<Mst_Collection>(query, new object[0]);
			if (list.Count >= 1)
			{
				result = list;
			}
			else
			{
				result = new List<Mst_Collection>();
			}
		}
		return result;
	}

	/// <summary>
	/// Writes bytes to path only when a file already exists there; with no file, nothing is
	/// written. Any exception is caught and logged together with a fixed failure message, so Awake
	/// carries on.
	/// </summary>
	public void FileCopy(string path, byte[] bytes)
	{
		try
		{
			if (File.Exists(path))
			{
				// FileMode.Create truncates the existing file, so a shorter byte array leaves none
				// of the old content behind.
				FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Close();
			}
		}
		catch (Exception message)
		{
			Debug.Log(message);
			Debug.Log("データベース読み込み失敗");
		}
	}

	private static bool objCreated;

	public SimpleSQLManager dbManager;

	/// <summary>
	/// Its bytes are what Awake writes over the on-disk database, and its name gives the file name.
	/// </summary>
	public TextAsset database;

	private const int DBver = 5;

	private const string FileUnit = ".bytes";

	/// <summary>
	/// Diamond is 1 and Coin 2.
	/// </summary>
	public enum ItemType
	{
		Diamond = 1,
		Coin
	}

	public enum ConditionType
	{
		Stage = 1
	}

	/// <summary>
	/// Every value is negative, from -1 to -8, so GetMstCatStageCondition() never returns a row
	/// whose stage_no equals one of them.
	/// </summary>
	public enum SpecialStageNo
	{
		EventOnly = -1,
		Purchase = -2,
		Mix = -3,
		StageStart = -4,
		StageContinue = -5,
		Badge = -6,
		Love = -7,
		Diamond = -8
	}

	/// <summary>
	/// Random is 1, Choose 2 and Score 3.
	/// </summary>
	public enum SkillType
	{
		Random = 1,
		Choose,
		Score
	}

	/// <summary>
	/// One is 1, Plus 2, LineY 3, LineX 4 and Bomb 5.
	/// </summary>
	public enum SkillBlock
	{
		One = 1,
		Plus,
		LineY,
		LineX,
		Bomb
	}
}

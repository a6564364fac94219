/*
 * Exercises the data layer without the game's start. NewUser builds a fresh data folder, the four
 * database hosts and SaveData by hand, and each fact then calls the access objects' reads and
 * writes directly and checks the resulting rows. Host adds the component to an inactive object,
 * sets its dbManager and database fields by reflection where the type has them, and only then
 * activates it. NewFolder resets the engine and points UNITY_PERSISTENT_DATA_PATH at a new folder,
 * which the facts then read back through Application.persistentDataPath.
 */
using System;
using System.IO;
using System.Linq;
using SimpleSQL;
using UnityEngine;
using Xunit;
using Cat = ORMAccess.CategoryType;
using Use = ORMAccess.UseFlagType;

[Collection("engine")]
public class DataTests
{
	/// <summary>A fresh player folder (or the given one) with the four databases and SaveData, as the host makes them.</summary>
	static SaveData NewUser(string dir = null)
	{
		NewFolder(dir);
		var go = new GameObject("SaveData");
		// The object stays inactive while the four hosts are assigned, so SaveData's setup, which
		// runs on activation, finds them all set.
		go.SetActive(false);
		var save = go.AddComponent<SaveData>();
		save.oRMAccess = Host<ORMAccess>("user");
		save.oRMAccessMst = Host<ORMAccessMst>("master");
		save.oRMAccessHamster = Host<ORMAccessHamster>("hamster");
		save.oRMAccessDeviceId = Host<ORMAccessDeviceId>("deviceid");
		go.SetActive(true);
		return save;
	}

	static void NewFolder(string dir = null)
	{
		Engine.Reset();
		// A GUID makes every folder new. The path ends in "files" so that DbFile's replacement of
		// "files" by "DB" points beside it.
		dir = dir ?? Path.Combine(Path.GetTempPath(), "datatests-" + Guid.NewGuid().ToString("N"), "files");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
	}

	static T Host<T>(string db) where T : MonoBehaviour
	{
		var go = new GameObject(db);
		go.SetActive(false);
		var sql = go.AddComponent<SimpleSQLManager>();
		sql.databaseFile = new TextAsset(db);
		var host = go.AddComponent<T>();
		// GetField returns null for a type without the field, and ?. then skips the assignment,
		// which lets one helper serve every host type.
		typeof(T).GetField("dbManager")?.SetValue(host, sql);
		typeof(T).GetField("database")?.SetValue(host, sql.databaseFile);
		go.SetActive(true);
		return host;
	}

	/// <summary>
	/// For example, a folder ending in files gives the user database at the sibling DB folder as
	/// user.bytes.
	/// </summary>
	static string DbFile(string name) { return Application.persistentDataPath.Replace("files", "DB") + "/" + name + ".bytes"; }

	[Fact]
	public void StageProgressUpsertsAndDeletesPerMode()
	{
		var o = NewUser().oRMAccess;
		o.UpdateStage(1, 3, 1);
		// A second update of mode 1, stage 3 overwrites the first, leaving one row with 2; a pair
		// never written reads 0 rather than null.
		o.UpdateStage(1, 3, 2);
		o.UpdateStage(2, 1, 1);
		Assert.Single(o.GetStageList(1));
		Assert.Equal(2, o.GetStage(1, 3).Stage_Data);
		Assert.Equal(0, o.GetStage(9, 9).Stage_Data);
		// DeleteStageType clears only mode 1, while DeleteStage clears every mode.
		o.DeleteStageType(1);
		Assert.Empty(o.GetStageList(1));
		Assert.Single(o.GetStageList(2));
		o.DeleteStage();
		Assert.Empty(o.GetStageList(2));
	}

	[Fact]
	public void SavedNumbersTextsAndScores()
	{
		var save = NewUser();
		var o = save.oRMAccess;
		// A new user starts with 17 saved integers.
		Assert.Equal(17, o.GetDataInt().Count);
		o.InsertDataInt2(100, 7);
		o.UpdateDataInt2(100, 8);
		Assert.Equal(8, o.GetDataInt(100).Data);
		// An id that was never written reads 0, not null.
		Assert.Equal(0, o.GetDataInt(101).Data);
		o.InsertDataStr2(100, "a");
		o.UpdateDataStr2(100, "b");
		Assert.Equal("b", o.GetDataStr(100).Data);
		// Only id 1 existed before, and the texts come back ordered by id.
		Assert.Equal(new[] { 1, 100 }, o.GetDataStr().Select(r => r.Id));

		save.data.userName = "Mimi";
		foreach (int score in new[] { 10, 30, 20 }) o.UpdateDataScore(score);
		var scores = o.GetDataScore();
		// Scores come back highest first and are stamped with the current userName and
		// Global.country.
		Assert.Equal(new[] { 30, 20, 10 }, scores.Select(s => s.Score));
		Assert.Equal("Mimi", scores[0].Name);
		Assert.Equal(Global.country, scores[0].Country);
	}

	[Fact]
	public void HamsterRows()
	{
		var save = NewUser();
		var o = save.oRMAccess;
		var starter = Assert.Single(save.tbl_user_catList);
		// A new user owns exactly one hamster: item 1, with state03 0, state04 100 and use_flag
		// -1.
		Assert.Equal((1, 0, 100, -1), (starter.item_id, starter.state03, starter.state04, starter.use_flag));

		Assert.True(o.InsertDataItem(Cat.Cat, 2, 0, 0, 0, 120, 0, 0, 0, 0, 0, 0, Use.Get) > starter.id);
		// AddDataState returns the new total. Strokes go 1, then 1+2=3, meals go to 1, and -1
		// means no row exists for item 9.
		Assert.Equal(1, o.AddDataState(Cat.Cat, 2, 0, SaveData.EtcData.StrokeCount, 1));
		Assert.Equal(3, o.AddDataState(Cat.Cat, 2, 0, SaveData.EtcData.StrokeCount, 2));
		Assert.Equal(1, o.AddDataState(Cat.Cat, 2, 0, SaveData.EtcData.EatCount, 1));
		Assert.Equal(-1, o.AddDataState(Cat.Cat, 9, 0, SaveData.EtcData.StrokeCount, 1));

		save.UpdateItemUseFlag(Cat.Cat, 2, 0, Use.Cage1);
		Assert.Equal(1, save.tbl_user_catList.Count(c => c.use_flag == 0));
		Assert.Single(o.GetDataItemList(Cat.Cat, Use.Cage1));
		o.UpdateName(Cat.Cat, 2, 0, "Hana");
		// After the three updates, the tuple below shows state04 as 150, state02 (meals) still 1,
		// and state01 (strokes) 5.
		o.UpdateDataState(Cat.Cat, 2, 0, (int)ORMAccess.StateType.Scale, 150);
		o.UpdateDataState(Cat.Cat, 2, 0, 999, SaveData.EtcData.EatCount, 7);
		o.UpdateDataState(Cat.Cat, 2, 0, 150, SaveData.EtcData.StrokeCount, 5);
		// UpdateRestTime writes 60 to state05 and Coupling as use_flag, which reads -3.
		// UpdateSkillRestTime writes 30 to state06, and UnlockSkill sets state07 to 1.
		o.UpdateRestTime(Cat.Cat, 2, 0, 60, Use.Coupling);
		o.UpdateSkillRestTime(Cat.Cat, 2, 0, 30);
		o.UnlockSkill(Cat.Cat, 2, 0);
		var cat = o.GetDataItemOne(Cat.Cat, 2, 0);
		Assert.Equal(("Hana", 5, 1, 150, 60, 30, 1, -3), (cat.name, cat.state01, cat.state02, cat.state04, cat.state05, cat.state06, cat.state07, cat.use_flag));
		// Variant 1 of hamster 2 was never written, so the lookup gives null.
		Assert.Null(o.GetDataItemOne(Cat.Cat, 2, 1));
		Assert.Single(o.GetDataItemList(Cat.Cat, 2));
		Assert.Equal(30, save.SearchCat(1).need_stroke);
	}

	[Fact]
	public void FurnitureRows()
	{
		var o = NewUser().oRMAccess;
		// A new user's bowl is owned (Use.Get, id 1) but not in the cage, while food item 1
		// already is.
		Assert.Null(o.GetDataItemOne(Cat.Bowl, Use.Cage1));
		Assert.Equal(1, o.GetDataItemOneId(Cat.Bowl, Use.Get));
		Assert.Equal(1, o.GetDataItemOne(Cat.Food, Use.Cage1).item_id);
		// State05Type.Use is stored as 1 in state05; LastUse, below, is stored as 2.
		o.UpdateDataItem(Cat.Bowl, 1, 0, Use.Cage1, ORMAccess.State05Type.Use);
		Assert.Equal(1, o.GetDataItemOne(Cat.Bowl, Use.Cage1).state05);
		o.UpdateDataItem(Cat.Bowl, 1, 0, Use.Cage1, 10, 20, 1);
		var bowl = o.GetDataItemOne(Cat.Bowl, 1, 0);
		Assert.Equal((10, 20, 1), (bowl.x, bowl.y, bowl.f));
		o.UpdatePosition(Cat.Bowl, 1, 0, new Vector2(30, 40), ORMAccess.State05Type.LastUse);
		bowl = o.GetDataItemOne(Cat.Bowl, 1, 0);
		Assert.Equal((30, 40, 2), (bowl.x, bowl.y, bowl.state05));
		o.UpdateDataItem(Cat.Bowl, 1, 0, Use.Get);
		// Once the bowl is moved back to Use.Get, the id lookup for Cage1 gives -1.
		Assert.Equal(-1, o.GetDataItemOneId(Cat.Bowl, Use.Cage1));
		// The random pick from a single Cage1 bed returns its id 1; with no toy in the cage it
		// gives -1.
		Assert.Equal(1, o.GetDataItemRandomOneId(Cat.Bed, Use.Cage1));
		Assert.Equal(-1, o.GetDataItemRandomOneId(Cat.Toy, Use.Cage1));
		// Across categories 1 to 12, a new user holds 8 item rows.
		Assert.Equal(8, Enumerable.Range(1, 12).Sum(c => o.GetDataItemList((Cat)c).Count));
		o.DeleteUserItem();
		Assert.Empty(o.GetDataItemList(Cat.Cat));
	}

	[Fact]
	public void CollectionAndMasterLookups()
	{
		var save = NewUser();
		var o = save.oRMAccess;
		Assert.Equal(20, o.GetDataCollection().Count);
		o.UpdateDataCollection(3, 1);
		// Collection id 3 sits at index 2 of the list.
		Assert.Equal(1, o.GetDataCollection()[2].Data);
		Assert.Equal(20, save.collectionList.Count);
		Assert.All(save.collectionList, c => Assert.InRange(c.condition, 0, 1));
		Assert.Equal(6, save.trainingList.Count);

		var m = save.oRMAccessMst;
		Assert.Equal("Cookie", m.GetMstCat(25).name_en);
		// Missing master ids behave differently: GetMstCat returns a record with id 0, while
		// GetMstLevel, GetMstCatStageCondition and GetMstCollection return null.
		Assert.Equal(0, m.GetMstCat(999).id);
		Assert.Null(m.GetMstLevel(99));
		Assert.NotNull(m.GetMstLevel(1));
		Assert.Equal(new[] { 2, 3 }, m.GetMstCatStageCondition().Select(c => c.id));
		Assert.Equal(2, m.GetMstCatStageCondition(3).id);
		Assert.Null(m.GetMstCatStageCondition(4));
		Assert.Equal(2, m.GetMstSkillAll().Count);
		Assert.NotEmpty(m.GetMstMixAll());
		Assert.NotEmpty(m.GetMstStageCoinAll());
		Assert.Equal(10, m.GetMstTraining(1).exp);
		Assert.Null(m.GetMstCollection(21));
	}

	[Fact]
	public void MasterCopyIsRefreshedBelowVersion5OnlyOverAnExistingFile()
	{
		NewFolder();
		// With no master file on disk, no copy is written, yet DBVer is stored as 5.
		Host<ORMAccessMst>("master");
		Assert.False(File.Exists(DbFile("master")));
		Assert.Equal(5, PlayerPrefs.GetInt("DBVer", 1));

		Directory.CreateDirectory(Path.GetDirectoryName(DbFile("master")));
		File.WriteAllText(DbFile("master"), "old");
		// An existing file is kept as it is while DBVer is already 5.
		Host<ORMAccessMst>("master");
		Assert.Equal("old", File.ReadAllText(DbFile("master")));
		// With DBVer at 4, the host overwrites the file with the bundled asset's bytes and raises
		// DBVer to 5.
		PlayerPrefs.SetInt("DBVer", 4);
		var m = Host<ORMAccessMst>("master");
		Assert.Equal(new TextAsset("master").bytes, File.ReadAllBytes(DbFile("master")));
		Assert.Equal(5, PlayerPrefs.GetInt("DBVer", 1));
		Assert.Equal(6, m.GetMstTrainingAll().Count);
	}

	[Fact]
	public void SaveDataAndDeviceIdSurviveARestart()
	{
		var save = NewUser();
		string dir = Application.persistentDataPath;
		// A new user's defaults: 5 chances, capacity 3, a stamina timer of 1500 and an empty name.
		Assert.Equal((5, 3, 1500, ""), (save.data.chancePoint, save.data.catCapacityCurrent, (int)save.data.trainingStaminaTimer, save.data.userName));
		Assert.Equal(5, save.TrainingStamina);
		Assert.Null(save.oldUser);
		string deviceId = Global.deviceId;
		Assert.Equal(36, deviceId.Length);
		Assert.Equal(deviceId, save.oRMAccessDeviceId.GetDeviceId());

		save.data.userName = "Mimi";
		save.data.diamondPoint = 12;
		save.data.dustTimer = 90.5f;
		save.data.trainingExp = 42;
		save.Save();
		// coinNum is changed after Save, so the reload must show its saved 0.
		save.data.coinNum = 99;

		// Passing the same folder reloads the saved player.
		save = NewUser(dir);
		// dustTimer was saved as 90.5 and reads back as 90.
		Assert.Equal(("Mimi", 12, 90f, 42, 0), (save.data.userName, save.data.diamondPoint, save.data.dustTimer, save.data.trainingExp, save.data.coinNum));
		Assert.Equal(deviceId, Global.deviceId);
		Assert.Same(save, SaveData.instance);
		save.data.trainingStaminaTimer = 0f;
		Engine.Run(30);
		// After Engine.Run(30), the stamina timer has risen from 0 to 1 and the dust timer has
		// fallen from 90 to 89.
		Assert.Equal((1f, 89f), (MathF.Round(save.data.trainingStaminaTimer, 3), MathF.Round(save.data.dustTimer, 3)));
	}

	[Fact]
	public void OlderSaveReads()
	{
		var h = NewUser().oRMAccessHamster;
		// With empty tables, GetUser gives null and the hamster list is empty.
		Assert.Null(h.GetUser());
		Assert.Empty(h.GetHamsterList());
		h.dbManager.Execute("INSERT INTO tbl_user (id, user_name) VALUES (1, ?)", "Old");
		h.dbManager.Execute("INSERT INTO tbl_user_hamster (hamster_id, stroke) VALUES (2, 40), (3, 5)");
		h.dbManager.Execute("INSERT INTO tbl_user_item (item_id, category) VALUES (4, 2)");
		Assert.Equal("Old", h.GetUser().user_name);
		Assert.Equal(new[] { 40, 5 }, h.GetHamsterList().Select(r => r.stroke));
		Assert.Equal(4, Assert.Single(h.GetItemList()).item_id);
		// A host added with no fields set still returns a user row.
		Assert.NotNull(new GameObject().AddComponent<ORMAccessHamster>().GetUser());
	}

	[Fact]
	public void SecondHostDestroysItself()
	{
		NewUser();
		foreach (Func<Component> make in new Func<Component>[] { () => Host<DBManagerBasic>("user"), () => Host<DBManagerBasicMst>("master"),
			() => Host<DBManagerBasicHamster>("hamster"), () => Host<DBManagerBasicDeviceId>("deviceid"), () => Host<ORMAccess>("user"),
			() => Host<ORMAccessMst>("master"), () => Host<ORMAccessHamster>("hamster"), () => Host<ORMAccessDeviceId>("deviceid") })
		{
			make();
			Component second = make();
			Engine.Frame();
			// After one frame the second host has destroyed itself, and Unity's overloaded ==
			// makes a destroyed component equal null; the message names the type that failed.
			Assert.True(second == null, second.GetType().Name);
		}
	}
}

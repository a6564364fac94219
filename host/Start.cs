/*
 * Runs the game in a host process: Start starts a local game server unless the server setting
 * already names one, points the setting at it, routes scene loads through BuildScene and loads
 * "Cage". BuildScene gives each scene four database objects, a SaveData wired to them and a
 * MainManager with a SceneManager2. Show prints the visible windows, the cage's hamsters and the
 * saved points to the console, or one object's whole tree. Stop runs SaveData's quit handler and
 * then stops any server that Start created.
 */
using System;
using System.Linq;
using ObveZa.MonoBehaviour.WWW.Json;
using SimpleSQL;
using UnityEngine;

public static partial class Host
{
	static GameServer server;

	/// <summary>Starts the game-server stand-in (unless the setting already names a server) and loads the scene "Cage".</summary>
	public static void Start()
	{
		// When the setting is already set, server stays null, so Stop's null-conditional call
		// skips stopping it.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(JsonManager.ServerSetting)))
		{
			server = GameServer.Start();
			Environment.SetEnvironmentVariable(JsonManager.ServerSetting, server.BaseUrl);
		}
		// The loader is set before LoadNow so that this first load also goes through BuildScene.
		Engine.SceneLoader = BuildScene;
		Engine.LoadNow("Cage");
		Frame();
	}

	/// <summary>Saves as the engine does when the application quits, and stops the server.</summary>
	public static void Stop()
	{
		// Sent before the server is stopped, so SaveData's quit handling runs while the server is
		// still up.
		if (SaveData.instance != null) SaveData.instance.SendMessage("OnApplicationQuit");
		server?.Stop();
	}

	/// <summary>What a scene file holds. Every scene carries the databases, SaveData and MainManager (with the scene
	/// loader SceneManager2): those kept
	/// from an earlier scene stay, and the scene's own copies destroy themselves.</summary>
	static void BuildScene(string name)
	{
		Shared.Clear();
		var user = Database<ORMAccess, DBManagerBasic>("user");
		var master = Database<ORMAccessMst, DBManagerBasicMst>("master");
		var hamster = Database<ORMAccessHamster, DBManagerBasicHamster>("hamster");
		var deviceId = Database<ORMAccessDeviceId, DBManagerBasicDeviceId>("deviceid");
		// The object stays inactive until the four database fields are set, because Unity runs
		// Awake on activation and SaveData must see them then.
		var go = new GameObject("SaveData");
		go.SetActive(false);
		var save = go.AddComponent<SaveData>();
		save.oRMAccess = user;
		save.oRMAccessMst = master;
		save.oRMAccessHamster = hamster;
		save.oRMAccessDeviceId = deviceId;
		go.SetActive(true);
		var main = Compose<MainManager>(null, "MainManager", false);
		main.catFlag = true;
		main.gameObject.AddComponent<SceneManager2>();
		main.fillter.SetActive(false);
		main.gameObject.SetActive(true);
		if (name == "Cage") BuildCage();
	}

	/// <summary>
	/// Builds one database object from its keeper, its access component and a SimpleSQLManager
	/// whose databaseFile is a TextAsset made from name. The access type must have a "dbManager"
	/// field, or SetValue on the missing field throws; "database" is set only when the type has it.
	/// </summary>
	static T Database<T, TKeeper>(string name) where T : MonoBehaviour where TKeeper : MonoBehaviour
	{
		var go = new GameObject(name);
		go.SetActive(false);
		var sql = go.AddComponent<SimpleSQLManager>();
		sql.databaseFile = new TextAsset(name);
		go.AddComponent<TKeeper>();
		var access = go.AddComponent<T>();
		typeof(T).GetField("dbManager").SetValue(access, sql);
		typeof(T).GetField("database")?.SetValue(access, sql.databaseFile);
		go.SetActive(true);
		return access;
	}

	/// <summary>The open windows with their texts and sprites, the hamsters in the cage and the points; or one
	/// object's tree.</summary>
	public static void Show(string name)
	{
		if (name != null)
		{
			Describe(Find(name), "", true);
			return;
		}
		foreach (var window in Engine.AllObjects.SelectMany(g => g.GetComponents<MessageWindow>()).Where(w => w.GetWindowActiveInHierarchy()))
			Describe(window.gameObject, "window ", false);
		// Only the first CageManager found is listed.
		var cage = Engine.AllObjects.Select(g => g.GetComponent<CageManager>()).FirstOrDefault(c => c != null);
		if (cage != null)
			foreach (var cat in cage.catList.Where(c => c != null && c.gameObject.activeSelf))
				Console.WriteLine("hamster " + cat.catNo + "/" + cat.identityNo + " " + cat.motionType + " at " + cat.transform.localPosition
					+ " sprite " + cat.catSprite.spriteName + " depth " + cat.catSprite.depth + (cat.catchFlag ? " caught" : ""));
		if (SaveData.instance != null)
		{
			var d = SaveData.instance.data;
			Console.WriteLine("points: diamond " + d.diamondPoint + " coin " + d.coinNum + " exp " + d.trainingExp + " stamina "
				+ SaveData.instance.TrainingStamina + " hearts " + d.unityAdsHeartNum + " life " + d.chancePoint + " strokes "
				+ CatManager.StrokeNum + " meals " + CatManager.EatNum + " name '" + d.userName + "'");
		}
	}

	static void Describe(GameObject go, string prefix, bool all)
	{
		// For example, a MessageWindow object "Buy" under "Panel" prints as "window Panel/Buy",
		// with " (hidden)" added when it is inactive in the hierarchy.
		string line = prefix + Path(go) + (go.activeInHierarchy ? "" : " (hidden)");
		foreach (var label in go.GetComponents<UILabel>()) line += " text \"" + label.text.Replace("\n", "\\n") + "\"";
		foreach (var sprite in go.GetComponents<UISprite>()) line += " sprite " + sprite.spriteName + (sprite.alpha < 1f ? " alpha " + sprite.alpha.ToString("0.##") : "") + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.##") : "") + (sprite.depth != 0 ? " depth " + sprite.depth : "");
		if (go.transform.localPosition.z != 0f) line += " z " + go.transform.localPosition.z;
		foreach (var root in go.GetComponents<UIRoot>()) line += " manualHeight " + root.manualHeight + (root.automatic ? " automatic" : "");
		Console.WriteLine(line);
		// Children are indented two spaces past the prefix's width, so under "window " (7
		// characters) they get 9 spaces. Inactive children are printed only when all is set.
		foreach (Transform child in go.transform)
			if (all || child.gameObject.activeSelf) Describe(child.gameObject, "  " + new string(' ', prefix.Length), all);
	}

	/// <summary>
	/// Only objects with a MessageWindow and a parent get the parent's name in front.
	/// </summary>
	static string Path(GameObject go) { return go.transform.parent == null || go.GetComponent<MessageWindow>() == null ? go.name : go.transform.parent.name + "/" + go.name; }
}

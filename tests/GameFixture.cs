using System;
using System.IO;
using UnityEngine;

/// A fresh install inside the test process: an empty engine and PlayerPrefs file, the game's tables
/// (loaded once per process) and new save objects, so a test does not depend on the ones before it.
public static class GameFixture
{
	static bool loaded;

	public static void Install()
	{
		Engine.Reset();
		Engine.resourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		if (!loaded) {
			// The first load saves a new install's starter items: into a file of its own.
			Engine.prefsPath = NewPrefs();
			SceneData.Init();
			loaded = true;
		}
		Engine.prefsPath = NewPrefs();
		NewSaves();
		GameAttribute.gameAttribute = null;
	}

	/// The next start of the game: the PlayerPrefs file is read again and the saves are loaded anew.
	public static void Restart()
	{
		Engine.prefsPath = Engine.prefsPath;
		NewSaves();
	}

	static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

	static void NewSaves()
	{
		PlayerData.m_actorListInfo = new ActorSaveInfo();
		PlayerData.m_petListInfo = new PetSaveInfo();
		PlayerData.m_itemListInfo = new ItemSaveInfo();
		PlayerData.m_packSaveInfo = new PackageSaveInfo();
		PlayerData.m_treasureInfo = new TreasureSaveInfo();
		AchiveManage.m_achiveInfo = new AchiveSaveInfo();
		AchiveManage.m_treasureInfo = new TreasureSaveInfo();
		MissionManage.m_taskList = new TaskListInfo();
		MissionManage.m_curTask = new TaskSaveData();
	}
}

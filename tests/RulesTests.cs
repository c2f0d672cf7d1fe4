/*
 * These tests call the game's static managers directly in this process. Each starts with
 * GameFixture.Install, and where persistence matters, GameFixture.Restart reloads everything from
 * the saves. Because the managers keep static state, the tests depend on running one at a time,
 * which the assembly-wide CollectionBehavior attribute in Play.cs ensures. Random draws are seeded
 * so that counts repeat from run to run. The CSV test redirects Engine.resourcesRoot and sets it
 * back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// The game's rules run in this process on a fresh install (GameFixture).
public class RulesTests
{
	[Fact]
	public void PlayerSavesComeBackAfterARestart()
	{
		// A fresh install has 1000 coins, no diamonds, and only the first actor unlocked.
		GameFixture.Install();
		Assert.Equal(1000, PlayerData.coins);
		Assert.Equal(0, PlayerData.diamond);
		Assert.True(PlayerData.m_actorListInfo[0].isUnlock);
		Assert.False(PlayerData.m_actorListInfo[1].isUnlock);
		// A key that was never written reads back as the default passed in.
		Assert.Equal(3, EncDecData.GetInt("none", 3));
		// Storing a negative number checks that the sign survives the encoding and a restart.
		EncDecData.SetInt("neg", -7);
		PlayerData.coins = 1234;
		PlayerData.SetActorLevel(ActorType.Actor_Type_Tutu, 3);
		PlayerData.SetActorIsUnlock(ActorType.Actor_Type_Tutu, true);
		PlayerData.SetActorCloth(ActorType.Actor_Type_Tutu, 111);
		PlayerData.SetPetLevel(PetType.Pet_Type_PetC, 2);
		PlayerData.SetPetIsUnlock(PetType.Pet_Type_PetC, true);
		PlayerData.SetItemNum(ItemType.Item_Type_Shield, 4);
		PlayerData.SetItemLevel(ItemType.Item_Type_Shield, 2);
		PlayerData.SetPackItem(ItemType.Item_Type_Stuff, 201, 2);
		PlayerData.SetPackItem(ItemType.Item_Type_Stuff, 202, 1);
		// Setting 201 a second time replaces its count rather than adding to it: after the restart
		// the pack still holds two entries and 201 holds 5.
		PlayerData.SetPackItem(ItemType.Item_Type_Stuff, 201, 5);
		GameFixture.Restart();
		Assert.Equal(-7, EncDecData.GetInt("neg", 0));
		Assert.Equal(1234, PlayerData.coins);
		ActorSaveData tutu = PlayerData.m_actorListInfo[1];
		// tryOnCloth follows the saved cloth (111), and the hat keeps its default of 1.
		Assert.Equal((3, true, 111, 111, 1), (tutu.level, tutu.isUnlock, tutu.cloth, tutu.tryOnCloth, tutu.hat));
		Assert.Equal((2, true), (PlayerData.m_petListInfo[2].level, PlayerData.m_petListInfo[2].isUnlock));
		// An untouched pet comes back at level 1 and still locked.
		Assert.Equal((1, false), (PlayerData.m_petListInfo[3].level, PlayerData.m_petListInfo[3].isUnlock));
		Assert.Equal((4, 2), (PlayerData.GetItemNum(ItemType.Item_Type_Shield), PlayerData.m_itemListInfo[1].level));
		Assert.Equal(2, PlayerData.m_packSaveInfo[ItemType.Item_Type_Stuff].packItem.Count);
		Assert.Equal(5, PlayerData.GetPackItem(ItemType.Item_Type_Stuff, 201).itemNum);
		Assert.Equal(1, PlayerData.GetPackItem(ItemType.Item_Type_Stuff, 202).itemNum);
	}

	[Fact]
	public void TaskAchievementAndChestSavesComeBackAfterARestart()
	{
		GameFixture.Install();
		Assert.Equal(0, MissionManage.m_taskList[2]);
		// There is one chest save for every chest in the table.
		Assert.Equal(TreasureData.treasureInfo.Count, PlayerData.m_treasureInfo.m_treasureList.Count);
		MissionManage.m_taskList[2] = 7;
		AchiveManage.SetAchive(AchiveType.Achive_Type_Single_Fly, 72, 2);
		AchiveManage.SetTreasureIsGeted(1, true);
		GameFixture.Restart();
		Assert.Equal(7, MissionManage.m_taskList[2]);
		// Slot 6 holds the tier and count that were set, while slot 7 keeps id 81.
		Assert.Equal((72, 2), (AchiveManage.m_achiveInfo[6].m_id, AchiveManage.m_achiveInfo[6].m_curNum));
		Assert.Equal(81, AchiveManage.m_achiveInfo[7].m_id);
		TreasureSaveData chest = PlayerData.m_treasureInfo[1];
		Assert.True(chest.isGeted);
		Assert.False(PlayerData.m_treasureInfo[0].isGeted);
		// The chest save carries the table's id and point threshold along with its opened flag.
		Assert.Equal((TreasureData.treasureInfo[1].m_id, TreasureData.treasureInfo[1].m_Points), (chest.m_id, chest.point));
	}

	[Fact]
	public void CostsAreTakenOnlyWhenCoveredAndCoinPricesConvertToDiamonds()
	{
		GameFixture.Install();
		Assert.True(PlayerData.TakeCost(CostType.Cost_Type_Coins, 300));
		// 701 is more than the 700 left, so the cost is refused and nothing is taken.
		Assert.False(PlayerData.TakeCost(CostType.Cost_Type_Coins, 701));
		Assert.Equal(700, PlayerData.coins);
		Assert.False(PlayerData.TakeCost(CostType.Cost_Type_Diamond, 1));
		// An RMB cost is refused outright, even when the amount is 0.
		Assert.False(PlayerData.TakeCost(CostType.Cost_Type_RMB, 0));
		PlayerData.diamond = 40;
		Assert.False(PlayerData.IsBuyEquipEnough(101));
		Assert.Null(PlayerData.BuyEquip(101));				// 8000 coins
		Assert.True(PlayerData.IsBuyEquipEnough(101, true));
		Assert.Equal(101, PlayerData.BuyEquip(101, true).m_id);	// 8000 / 250 = 32 diamonds
		// 40 − 32 leaves 8 diamonds, and coins stay at 700 because the whole price was paid in
		// diamonds.
		Assert.Equal((700, 8), (PlayerData.coins, PlayerData.diamond));
		// 70 diamonds is more than the 8 left, and the convert flag does not change a price
		// already set in diamonds.
		Assert.Null(PlayerData.BuyEquip(113, true));			// a diamond price stays 70
		// An unknown id returns null and charges nothing.
		Assert.Null(PlayerData.BuyEquip(9999));
		Assert.Equal((700, 8), (PlayerData.coins, PlayerData.diamond));
	}

	[Fact]
	public void TablesAnswerLookupsAndTopLevels()
	{
		GameFixture.Install();
		Assert.Equal(ItemType.Item_Type_Magnet, ItemData.GetItemInfoByID(16).m_type);
		Assert.Equal(17, ItemData.GetItemInfoByTypeAndLv(ItemType.Item_Type_Magnet, 2).m_id);
		Assert.Equal(new[] { 1, 2, 3 }, ItemData.GetItemInfoByID(50).m_dropItem);
		Assert.Equal(PropertyType.Property_Type_ScorePer, ItemData.GetItemInfoByID(113).m_propery1);
		// Fly tops out at level 5: level 4 is not the top, and level 5 is.
		Assert.Equal(5, PlayerData.GetItemFullLv(ItemType.Item_Type_Fly));
		PlayerData.SetItemLevel(ItemType.Item_Type_Fly, 4);
		Assert.False(PlayerData.IsItemTopLevelByType(ItemType.Item_Type_Fly));
		PlayerData.SetItemLevel(ItemType.Item_Type_Fly, 5);
		Assert.True(PlayerData.IsItemTopLevelByType(ItemType.Item_Type_Fly));
		Assert.Equal(5, PlayerData.GetActorFullLv(ActorType.Actor_Type_Lala));
		Assert.False(PlayerData.IsActorTopLevelByType(ActorType.Actor_Type_Lala));
		PlayerData.SetActorLevel(ActorType.Actor_Type_Lala, 5);
		Assert.True(PlayerData.IsActorTopLevelByType(ActorType.Actor_Type_Lala));
		Assert.Equal(3, PlayerData.GetPetFullLv(PetType.Pet_Type_PetD));
		Assert.False(PlayerData.IsPetTopLevelByType(PetType.Pet_Type_PetD));
		TaskInfo task = TaskData.GetTaskInfoByID(7);
		Assert.Equal((TaskType.Task_Type_Item, ItemType.Item_Type_Magnet, 2, true), (task.m_type, task.m_itemType, task.m_itemNum, task.m_isOnce));
		// Looking up 500 returns the entry for 1000, even though a 500 entry exists (it appears in
		// the range rewards below).
		Assert.Equal(1000, RangeData.GetRangeInfoByRange(500).m_range);
		Assert.Equal(new[] { 500, 1000 }, RangeData.GetRangeRewardsByRange(0, 1000).Select(r => r.m_range));
		Assert.Equal(204, MergeItemData.GetMergeInfoByItemID(103).m_stuffID3);
		Assert.Equal(new[] { 37, 16, 0 }, TreasureData.GetTreasureByID(1).itemid.Take(3));
		Assert.Equal(6, DropData.GetDropInfoByID(8).m_rate.Count);
		Assert.Equal(13, AchiveData.GetNextAchiveInfoByID(12).m_id);
		// Id 13 has no next tier, so the lookup returns null.
		Assert.Null(AchiveData.GetNextAchiveInfoByID(13));
	}

	[Fact]
	public void AddItemToSavesPutsEachKindWhereItIsKept()
	{
		GameFixture.Install();
		ItemData.AddItemToSaves(new ItemRecord(37, 500));						// coins
		ItemData.AddItemToSaves(new ItemRecord(39, 10));						// diamonds
		ItemData.AddItemToSaves(new ItemRecord(ItemType.Item_Type_Magnet, 2));	// a run item by type
		ItemData.AddItemToSaves(new ItemRecord(16, 1));							// and by id
		ItemData.AddItemToSaves(new ItemRecord(201, 2));						// material: the pack
		ItemData.AddItemToSaves(new ItemRecord(201, 3));
		ItemData.AddItemToSaves(new ItemRecord(111, 1));						// outfit: the pack
		ItemData.AddItemToSaves(new ItemRecord(50, 2));							// gift: 3 magnets, shields, doubles each
		ItemData.AddItemToSaves(new ItemRecord(9999, 5));
		ItemData.AddItemToSaves(null);
		// Coins are 1000 + 500; diamonds are 0 + 10. Item 9999 and the null record change nothing
		// and do not throw.
		Assert.Equal((1500, 10), (PlayerData.coins, PlayerData.diamond));
		// Magnets are 2 (by type) + 1 (by id) + 2 gifts × 3 = 9; shields and doubles are 2 × 3 = 6
		// each.
		Assert.Equal(9, PlayerData.GetItemNum(ItemType.Item_Type_Magnet));
		Assert.Equal(6, PlayerData.GetItemNum(ItemType.Item_Type_Shield));
		Assert.Equal(6, PlayerData.GetItemNum(ItemType.Item_Type_Double));
		// Unlike SetPackItem, adding accumulates: 2 + 3 = 5.
		Assert.Equal(5, PlayerData.GetPackItem(ItemType.Item_Type_Stuff, 201).itemNum);
		Assert.Equal(1, PlayerData.GetPackItem(ItemType.Item_Type_Clothes, 111).itemNum);
		// A gift is unpacked into its contents instead of being kept in the pack.
		Assert.Null(PlayerData.GetPackItem(ItemType.Item_Type_GiftPackage, 50));
	}

	[Fact]
	public void AchievementListPutsRewardsWaitingFirstAndCountsPoints()
	{
		GameFixture.Install();
		AchiveManage.UpdateList();
		// On a fresh install the list has 16 rows, starting at id 11, with no points.
		Assert.Equal(16, AchiveManage.m_achiveList.Count);
		Assert.Equal(11, AchiveManage.m_achiveList[0].m_id);
		Assert.Equal(0, AchiveManage.m_points);
		Assert.True(AchiveManage.GetAchiveAllGet());
		AchiveManage.SetAchive(AchiveType.Achive_Type_Single_Magnet, 32, 4);	// tier 32 (3) reached, 31 passed
		AchiveManage.SetAchive(AchiveType.Achive_Type_Cumulative_Range, 0);		// chain 21-23 all claimed
		AchiveManage.UpdateList();
		List<int> ids = AchiveManage.m_achiveList.Select(a => a.m_id).ToList();
		// There are now 19 rows; the claimed chain 21–23 and the passed tier 31 come at the end,
		// after the rest.
		Assert.Equal(19, ids.Count);
		Assert.Equal(new[] { 32, 11, 41 }, ids.Take(3));
		Assert.Equal(new[] { 21, 22, 23, 31 }, ids.Skip(15));
		Assert.Equal(10 + 5 + 5 + 10 + 20, AchiveManage.m_points);
		Assert.False(AchiveManage.GetAchiveAllGet());
		PlayerData.SetActorIsUnlock(ActorType.Actor_Type_Lala, true);
		PlayerData.SetActorLevel(ActorType.Actor_Type_Lala, 3);
		AchiveManage.UpdateState();
		// Single_Role counts unlocked actors (the first plus Lala); Single_RoleLv adds up their
		// levels (1 + 3).
		Assert.Equal(2, AchiveManage.m_achiveInfo[(int)AchiveType.Achive_Type_Single_Role].m_curNum);
		Assert.Equal(1 + 3, AchiveManage.m_achiveInfo[(int)AchiveType.Achive_Type_Single_RoleLv].m_curNum);
	}

	[Fact]
	public void MissionsAreDrawnFromTheTableAndTheRunningOneIsKept()
	{
		GameFixture.Install();
		// The fixed seed makes InitTask draw the same tasks every time.
		UnityEngine.Random.InitState(5);
		MissionManage.InitTask();
		int[] ids = Enumerable.Range(0, MissionManage.TaskMaxNum).Select(i => MissionManage.m_taskList[i]).ToArray();
		Assert.All(ids, id => Assert.NotNull(TaskData.GetTaskInfoByID(id)));
		// A fresh TaskListInfo reads the same ids back, so InitTask wrote them to the saves.
		Assert.Equal(ids, Enumerable.Range(0, MissionManage.TaskMaxNum).Select(i => new TaskListInfo()[i]));
		MissionManage.SetCurTask(ids[3], 3);
		for (int n = 0; n < 5; n++) {
			MissionManage.GenerateTask();
			// The running task in slot 3 survives every regeneration.
			Assert.Equal(ids[3], MissionManage.m_taskList[3]);
		}
		int[] before = Enumerable.Range(0, MissionManage.TaskMaxNum).Select(i => MissionManage.m_taskList[i]).ToArray();
		MissionManage.RemoveTask(1);
		// RemoveTask empties slot 1 with -1; GenerateNewTask fills only that slot and leaves the
		// others as they were.
		Assert.Equal(-1, MissionManage.m_taskList[1]);
		MissionManage.GenerateNewTask();
		Assert.NotNull(TaskData.GetTaskInfoByID(MissionManage.m_taskList[1]));
		Assert.Equal(before.Where((v, i) => i != 1), Enumerable.Range(0, MissionManage.TaskMaxNum).Where(i => i != 1).Select(i => MissionManage.m_taskList[i]));
	}

	[Fact]
	public void MissionProgressFollowsTheRun()
	{
		GameFixture.Install();
		PlayerData.SetSelectActor(ActorType.Actor_Type_Jojo);
		// UpdateTask reads the run's distance, coins, score and item uses from this component.
		GameAttribute ga = new GameObject("GameAttribute").AddComponent<GameAttribute>();
		MissionManage.SetCurTask(3, 0);		// 1000 m in one run
		Assert.Equal((TaskType.Task_Type_Range, 1000, 0), (MissionManage.m_curTask.m_taskType, MissionManage.m_curTask.m_maxNum, MissionManage.m_curTask.m_curNum));
		// A single-run task keeps the best run: max(600, 400) = 600.
		Assert.Equal(600, Progress(() => ga.distance = 600, () => ga.distance = 400));
		MissionManage.SetCurTask(4, 0);		// 5000 m in all
		// A cumulative task adds runs together: 600 + 600.
		Assert.Equal(1200, Progress(() => ga.distance = 600, () => ga.distance = 600));
		MissionManage.SetCurTask(2, 0);		// coins in all
		// The second update adds the unchanged m_base of 300 again, giving 600, so each update
		// counts the component's current values.
		Assert.Equal(600, Progress(() => ga.m_coinAdd.m_base = 300, () => { }));
		MissionManage.SetCurTask(7, 0);		// magnets in one run
		// Both uses go to the same component, so its count reaches 2.
		Assert.Equal(2, Progress(() => ga.AddItemUse(ItemType.Item_Type_Magnet), () => ga.AddItemUse(ItemType.Item_Type_Magnet)));
		MissionManage.SetCurTask(5, 0);		// a score of 1500 in one run
		// Progress comes only from the score parts, 900 + 100 = 1000; the distance of 600 is not
		// added.
		Assert.Equal(1000, Progress(() => { ga.distance = 600; ga.m_scoreAdd.m_base = 900; ga.m_scoreAdd.m_actor = 100; }, () => { }));
	}

	// Two ends of a run, each followed by the task update.
	static int Progress(Action run1, Action run2)
	{
		// UpdateTask has to follow each run, because progress is only taken at that point.
		run1(); MissionManage.UpdateTask();
		run2(); MissionManage.UpdateTask();
		return MissionManage.m_curTask.m_curNum;
	}

	[Fact]
	public void DropsArePickedByWeight()
	{
		GameFixture.Install();
		UnityEngine.Random.InitState(1);
		Dictionary<int, int> counts = new Dictionary<int, int>();
		for (int n = 0; n < 6000; n++) {
			ItemRecord r = DropData.GetDropItem(8);		// rates 20;20;20;15;15;10 of 100
			counts[r.m_id] = counts.GetValueOrDefault(r.m_id) + 1;
			Assert.InRange(r.m_num, 1, 2);
		}
		Assert.Equal(new[] { 201, 202, 203, 204, 205, 206 }, counts.Keys.OrderBy(k => k));
		// Out of 6000 draws, 20% is about 1200, 15% about 900 and 10% about 600; the ranges allow
		// for spread.
		Assert.InRange(counts[201], 1050, 1500);
		Assert.InRange(counts[204], 750, 1150);
		Assert.InRange(counts[206], 450, 750);
		// This drop gives a single amount between 2000 and 4999.
		Assert.InRange(DropData.GetDropItem(5).m_num, 2000, 4999);
		Assert.Null(DropData.GetDropItem(999));
	}

	[Fact]
	public void CsvCellsAreReadByRowAndKey()
	{
		GameFixture.Install();
		string dir = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		// The file covers a BOM, a quoted comma, a blank line, doubled quotes with an embedded
		// newline, an empty cell, a row ending in LF only, and a short row.
		File.WriteAllText(Path.Combine(dir, "t.csv"),
			"\uFEFFid,name,val,flag\r\n1,\"a, b\",2.5,true\r\n\r\n2,\"say \"\"hi\"\"\nnext\",,1\r\n3\n");
		Engine.resourcesRoot = dir;
		CSVHelper csv = new CSVHelper();
		csv.Load("t");
		// Four rows: the header at index 0 plus three data rows; the blank line does not count.
		Assert.Equal(4, csv.Rows());
		Assert.Equal("a, b", csv.GetDataByRowAndKey(1, "name"));
		Assert.Equal(2.5f, csv.GetFloatByRowAndKey(1, "val"));
		Assert.True(csv.GetBoolByRowAndKey(1, "flag"));
		// GetDataByIdAndName finds the row by its id column, here 2.
		Assert.Equal("say \"hi\"\nnext", csv.GetDataByIdAndName(2, "name"));
		// An empty cell reads as 0, and "1" reads as true.
		Assert.Equal(0, csv.GetIntByRowAndKey(2, "val"));
		Assert.True(csv.GetBoolByRowAndKey(2, "flag"));
		Assert.Equal(3, csv.GetIntByRowAndKey(3, "id"));
		// A missing cell in a short row and an unknown key both read as "".
		Assert.Equal("", csv.GetDataByRowAndKey(3, "name"));
		Assert.Equal("", csv.GetDataByRowAndKey(1, "nokey"));
		csv.Load("missing");
		// Loading a missing file leaves zero rows instead of throwing.
		Assert.Equal(0, csv.Rows());
		// This puts the resources root back so that later tests load the real tables.
		Engine.resourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
	}
}

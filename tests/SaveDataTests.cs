using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	/// <summary>A bag won from finding the robber, the robber counted as cFindTheRobberScreen.GiveLootBag counts him.</summary>
	static int CatchARobber(eLootBagRarity rarity)
	{
		Main.SaveDataPlayer.IncrementRobbersCaught();
		return GiveLootBag(rarity);
	}

	[Fact]
	public void ProgressIsSavedAndReadBackAfterARestart()
	{
		int slot = CatchARobber(eLootBagRarity.RARE);
		Main.SaveDataStats.IncreaseSaveStat(cSaveDataComponent_Stats.eStats.DEATHS_DIED);
		Main.TimeManager.MarkSaveDirty();
		m_Host.Step();

		Restart();

		Assert.Equal(1, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(1, Main.SaveDataPlayer.GetLootBagsReceived());
		Assert.Equal(1, Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.DEATHS_DIED));
		Assert.Equal(eLootBagRarity.RARE, Main.LootBagManager.GetLootBag(slot).m_Rarity);
		Assert.Equal(eEnvironment.ENVIRONMENT_1, Main.LootBagManager.GetLootBag(slot).m_Environment);
	}

	[Fact]
	public void ALootBagTimerRunsDownByTheTimeTheGameWasAway()
	{
		// The first bags have the tutorial's short timers (data/cFTUEData.json): the second one is still timing.
		CatchARobber(eLootBagRarity.COMMON);
		int slot = CatchARobber(eLootBagRarity.COMMON);
		m_Host.Step();
		float before = Main.LootBagManager.GetLootBag(slot).m_Timer;
		Assert.True(before > 10f);

		// Closed, and away for half the bag's time: the last time seen moved back by that much.
		m_Host.Shutdown();
		float away = before / 2f;
		DateTime lastSeen = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("prefs_key_last_seen_time")));
		PlayerPrefs.SetString("prefs_key_last_seen_time", lastSeen.AddSeconds(-away).ToBinary().ToString());
		PlayerPrefs.Save();
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);

		// Boot also runs the loop for a second.
		float expected = before - away - cHost.BootTime;
		Assert.InRange(Main.LootBagManager.GetLootBag(slot).m_Timer, expected - 2f, expected + 0.1f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AMissingOrCorruptSaveFileStartsFreshAndIsSavedAgain(bool corrupt)
	{
		CatchARobber(eLootBagRarity.RARE);
		Main.SaveDataStats.IncreaseSaveStat(cSaveDataComponent_Stats.eStats.DEATHS_DIED);
		m_Host.Step();
		m_Host.Shutdown();

		string file = Path.Combine(m_SaveDir, "ffsvg01_Player.ffg");
		Assert.True(File.Exists(file));
		if (corrupt) File.WriteAllText(file, "not a save");
		else File.Delete(file);
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);

		// The player's data starts fresh, the other files still load, and the game runs on.
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		Assert.Equal(0, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(eLootBagRarity.NOT_SET, Main.LootBagManager.GetLootBag(0).m_Rarity);
		Assert.Equal(1, Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.DEATHS_DIED));

		// New progress is saved over it.
		CatchARobber(eLootBagRarity.COMMON);
		m_Host.Step();
		Restart();
		Assert.Equal(1, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(eLootBagRarity.COMMON, Main.LootBagManager.GetLootBag(0).m_Rarity);
	}

	/// <summary>An older save: its robber name table empty (null), or holding fewer names; the game repairs it as it loads and names robbers.</summary>
	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	public void AnOlderSavesRobberNameTableIsRepairedAsItLoads(int names)
	{
		CatchARobber(eLootBagRarity.RARE);
		m_Host.Step();
		m_Host.Shutdown();

		string file = Path.Combine(m_SaveDir, "ffsvg01_Player.ffg");
		XDocument save = XDocument.Load(file);
		XElement table = save.Root.Elements().Single(e => e.Name.LocalName == "m_RobberNamesUsed");
		if (names == 0) table.ReplaceWith(new XElement(table.Name, new XAttribute(XName.Get("nil", "http://www.w3.org/2001/XMLSchema-instance"), true)));
		else foreach (XElement row in table.Descendants().Where(e => e.Name.LocalName == "ArrayOfboolean")) row.Elements().Skip(names).Remove();
		save.Save(file);
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);

		Assert.Equal(1, Main.SaveDataPlayer.GetRobbersCaught());
		cEnvironmentData london = Main.EnvironmentManager.GetEnvironmentData(eEnvironment.ENVIRONMENT_1);
		for (int i = 0; i < london.GetRobberNamesCount(eRobberNameType.FIRST); i++) Assert.Matches("^\\S+ \\S+$", Main.RobberNameGenerator.GetRandomRobberName());
	}

	/// <summary>
	/// The commit at a run's end (cCharacterController's) moves the run's stats into the totals and saves them, though the
	/// scene has no achievements component.
	/// </summary>
	[Fact]
	public void ARunsStatsAreCommittedAndSavedWithoutTheAchievementsComponent()
	{
		Main.SaveDataStats.SetTempStat(cSaveDataComponent_Stats.eStats.PLAYER_SCORE, 30);
		Main.SaveDataComponentAchievements = null;
		Main.SaveDataComponentStats.CommitStatsToSaveDataWithAchievements();
		Assert.Equal(0, Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.PLAYER_SCORE, cSaveDataComponent_Stats.eStatType.TEMP_STAT));

		Restart();
		Assert.Equal(30, Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.PLAYER_SCORE));
	}
}

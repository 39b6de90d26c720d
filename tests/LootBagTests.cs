using System;
using System.Linq;
using I2.Loc;
using Xunit;

public class LootBagTests : GameTest
{
	static cLootBagManager.cLootBag Bag(int slot)
	{
		return Main.LootBagManager.GetLootBag(slot);
	}

	static int UnlockedItems()
	{
		int count = 0;
		for (int c = 0; c < Main.CharacterManager.m_Characters.Count; c++)
			for (int item = 0; item < 3; item++)
				if (Main.SaveDataPlayer.IsCharacterLootItemUnlocked(c, item)) count++;
		return count;
	}

	[Fact]
	public void OpeningAReadyBagPutsItsRewardInTheSave()
	{
		// The first bag has the tutorial's timer of 0 (data/cFTUEData.json), so it is ready at once; an epic one is
		// not among the tutorial's initial bags, so its reward is rolled from the economy data.
		int slot = GiveLootBag(eLootBagRarity.EPIC);
		GiveLootBag();
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.LOOT_BAGS, cFTUEManager.eFTUEStage.DONE);
		Restart();
		Assert.Equal(0, slot);
		Assert.True(Main.LootBagManager.HasLootBagToOpen());
		int coins = Main.Coins.PersistedBalance;
		int items = UnlockedItems();

		Assert.True(m_Host.Offers(cButton.eButton.OPEN_LOOT_BAG_2));
		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_1);
		Assert.True(ResultsShown());
		Assert.Equal(eLootBagRarity.NOT_SET, Bag(slot).m_Rarity);
		// The popup covers the title: the other bag's button is not offered under it.
		Assert.False(m_Host.Offers(cButton.eButton.OPEN_LOOT_BAG_2));
		// Each tap waits for the step before to finish: the bag, the clue, the reward, then the popup closes.
		Assert.True(TapThroughResults());

		Restart();
		// Coins (a currency roll, or a duplicate item paid in coins) or a new character item, never both.
		bool coinsPaid = Main.Coins.PersistedBalance > coins;
		bool itemWon = UnlockedItems() == items + 1;
		Assert.True(coinsPaid != itemWon, "coins " + coins + " -> " + Main.Coins.PersistedBalance + ", items " + items + " -> " + UnlockedItems());
		// The first bag opened always brings a clue, and the bag is counted under its rarity.
		Assert.Equal(1, Main.SaveDataPlayer.GetClues());
		Assert.Equal(1, Main.SaveDataPlayer.GetLootBagRewardsReceived());
		Assert.Equal(1, Main.SaveDataPlayer.GetLootBagRarityRewardsReceived(eLootBagRarity.EPIC));
		Assert.Equal(eLootBagRarity.NOT_SET, Bag(slot).m_Rarity);
	}

	[Fact]
	public void ABagGoesToTheFirstFreeSlotAndAFifthIsRefused()
	{
		for (int i = 0; i < 4; i++)
			Assert.Equal(i, GiveLootBag(eLootBagRarity.COMMON));

		Assert.Equal(-1, GiveLootBag(eLootBagRarity.EPIC));
		for (int i = 0; i < 4; i++)
			Assert.Equal(eLootBagRarity.COMMON, Bag(i).m_Rarity);
		Assert.Equal(4, Main.SaveDataPlayer.GetLootBagsReceived());

		// With slots 1 and 3 emptied, the next bag takes slot 1.
		Main.LootBagManager.LootBagOpened(3);
		Main.LootBagManager.LootBagOpened(1);
		Assert.Equal(1, GiveLootBag(eLootBagRarity.EPIC));
		Assert.Equal(eLootBagRarity.EPIC, Bag(1).m_Rarity);
		Assert.Equal(eLootBagRarity.NOT_SET, Bag(3).m_Rarity);
	}

	[Fact]
	public void ABagStillTimingOrAnEmptySlotDoesNotOpen()
	{
		GiveLootBag(eLootBagRarity.COMMON);
		int slot = GiveLootBag(eLootBagRarity.COMMON);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.LOOT_BAGS, cFTUEManager.eFTUEStage.DONE);
		Restart();
		Assert.True(Bag(slot).m_Timer > 0f);

		// The timing bag's button offers a video: none here, so the no-ad popup, declined. The empty slot has no open button, only its hint.
		Assert.True(m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_2));
		Assert.True(m_Host.Press(cButton.eButton.NO_ADS_OK));
		m_Host.Wait(1f);
		Assert.False(m_Host.Offers(cButton.eButton.OPEN_LOOT_BAG_3));
		Assert.True(m_Host.Press(cButton.eButton.EMPTY_LOOT_BAG));
		m_Host.Wait(1f);

		Assert.False(ResultsShown());
		Assert.Equal(eLootBagRarity.COMMON, Bag(slot).m_Rarity);
		Assert.True(Bag(slot).m_Timer > 0f);
		Assert.Equal(0, Main.SaveDataPlayer.GetLootBagRewardsReceived());
	}

	/// <summary>The title screen's texts, as the screen shows them.</summary>
	string Title()
	{
		return m_Host.Screen().Split('\n').Single(l => l.StartsWith("page TITLE_SCREEN:"));
	}

	[Fact]
	public void TheTitlesSlotsRedrawWhenABagIsOpenedOrItsTimerEndsAndAnEmptyOneTellsHowToFillIt()
	{
		m_Host.Press(cButton.eButton.EMPTY_LOOT_BAG);
		Assert.Contains("feedback: " + ScriptLocalization.UI_Feedback.EmptyLoot01, m_Host.Screen());

		// The tutorial's first bag is ready at once, the second times for a minute, with the offer to finish it.
		GiveLootBag(eLootBagRarity.COMMON);
		GiveLootBag(eLootBagRarity.COMMON);
		m_Host.Wait(1f);
		Assert.Contains("m_Timer=\"READY!\"", Title());
		Assert.Contains("m_Timer=\"00:0", Title());
		Assert.Contains("Watch video text=\"" + ScriptLocalization.UI_TitleScreen.LootBagFinishVideo + "\"", Title());

		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_1);
		Assert.DoesNotContain("READY!", Title());
		m_Host.Wait(60f);
		Assert.Contains("m_Timer=\"READY!\"", Title());
		Assert.DoesNotContain("00:00:", Title());
		Assert.DoesNotContain("Watch video text", Title());
	}

	/// <summary>A player past the gameplay and throw tutorials (privacy accepted, the tutorials saved as done as cFTUEManager saves them).</summary>
	void ReturningPlayer()
	{
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY, cFTUEManager.eFTUEStage.DONE);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.FIND_THE_ROBBER, cFTUEManager.eFTUEStage.DONE);
	}

	[Fact]
	public void WithAllFourSlotsFullACaughtRobbersBagIsRefusedAndThePlayerToldTheBagsAreFull()
	{
		UnityEngine.Random.InitState(5);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY, cFTUEManager.eFTUEStage.DONE);
		for (int i = 0; i < 4; i++) GiveLootBag(eLootBagRarity.COMMON);

		// The stage's intro already tells it.
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		Assert.Contains("m_BagsFullObject=\"" + ScriptLocalization.UI_Gameplay.BagsFull + "\"", m_Host.Screen());
		Assert.False(Main.GameplayScreen.m_LootBagsObject.activeSelf);

		// The stage run to its end; the first time the robber is brought into the player's lane and the baton fells him.
		Assert.True(RunToTheStageEndIn(eLane.MID));
		Assert.True(WaitUntil(() => Main.FindTheRobberScreen.m_FTUETapToThrowButton.activeSelf, 20f));
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);

		// Once the bag has flown, the find-the-robber screen says the bags are full; the robber still counts, on the top bar's arrest card too.
		Assert.True(WaitUntil(() => m_Host.Screen().Contains("m_BagsFullText=\"" + ScriptLocalization.UI_FindTheRobber.BagsFull + "\""), 10f));
		Assert.Equal(1, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal("1/" + Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag(), Main.TopBarScreen.m_ArrestCardPanel.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		Assert.Equal(4, Main.SaveDataPlayer.GetLootBagsReceived());
		for (int i = 0; i < 4; i++)
			Assert.Equal(eLootBagRarity.COMMON, Bag(i).m_Rarity);
	}

	[Fact]
	public void BagTimersRunWhilePlaying()
	{
		// Fixes the obstacle rows, so the run (or its continue offer) is still on at the end.
		UnityEngine.Random.InitState(1);
		ReturningPlayer();
		GiveLootBag(eLootBagRarity.COMMON);
		int slot = GiveLootBag(eLootBagRarity.COMMON);
		m_Host.Step();
		float before = Bag(slot).m_Timer;
		Assert.True(before > 5f);

		// The intro, then the run.
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		m_Host.Wait(5f);
		Assert.Equal(cGameManager.eState.PLAYING, Main.GameManager.m_State);
		Assert.InRange(Bag(slot).m_Timer, before - 5f - 0.2f, before - 5f + 0.2f);
	}
}

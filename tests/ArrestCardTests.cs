using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The arrest card (cArrestCardProgress, cArrestCardDisplay, ARREST_CARD_BUTTON): robbers caught fill it, a full card
/// opens the free gift (cLootBagResultsPopup, ARREST_CARD) and spends those robbers.
/// </summary>
public class ArrestCardTests : GameTest
{
	static cEconomyData Economy { get { return Main.GameManager.m_EconomyData; } }

	/// <summary>Robbers caught, each counted as cFindTheRobberScreen.GiveLootBag counts one.</summary>
	static void CatchRobbers(int count)
	{
		for (int i = 0; i < count; i++) Main.SaveDataPlayer.IncrementRobbersCaught();
		Main.TimeManager.MarkSaveDirty();
	}

	/// <summary>The title screen's arrest card text.</summary>
	static string TitleCard()
	{
		cArrestCardDisplay card = Main.UIManager.TryGetPage(cPage.ePage.TITLE_SCREEN).GetComponentInChildren<cArrestCardDisplay>();
		return card.GetComponentInChildren<TextMeshProUGUI>().text;
	}

	/// <summary>The character loot items unlocked in the save, as (character, item).</summary>
	static System.Collections.Generic.List<(int, int)> UnlockedItems()
	{
		var items = new System.Collections.Generic.List<(int, int)>();
		for (int c = 0; c < Main.CharacterManager.m_Characters.Count; c++)
			for (int item = 0; item < Main.CharacterManager.m_Characters[c].m_CharacterLootItems.Length; item++)
				if (Main.SaveDataPlayer.IsCharacterLootItemUnlocked(c, item)) items.Add((c, item));
		return items;
	}

	[Fact]
	public void CaughtRobbersFillTheCardAndAFullCardOpensTheFreeGiftAndSpendsThem()
	{
		int needed = Economy.GetCaughtRobbersForLootBag();
		Assert.Equal("0/" + needed, TitleCard());

		CatchRobbers(1);
		Assert.Equal("1/" + needed, TitleCard());
		CatchRobbers(needed - 1);
		Assert.Equal(ScriptLocalization.UI_General.Open, TitleCard());

		m_Host.Press(cButton.eButton.ARREST_CARD_BUTTON);
		Assert.True(ResultsShown());
		Assert.Equal(0, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(1, Main.SaveDataPlayer.GetFreeGiftsReceived());
		Assert.True(TapThroughResults());
		// The next card needs the next threshold.
		Assert.Equal("0/" + Economy.GetCaughtRobbersForLootBag(), TitleCard());
		Assert.True(Economy.GetCaughtRobbersForLootBag() > needed);

		// The first free gift is a rare character's item, with a clue; all kept in the save.
		Restart();
		var items = UnlockedItems();
		Assert.Single(items);
		Assert.Equal(eCharacterRarity.RARE, Main.CharacterManager.m_Characters[items[0].Item1].m_Rarity);
		Assert.Equal(1, Main.SaveDataPlayer.GetClues());
		Assert.Equal(0, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(1, Main.SaveDataPlayer.GetFreeGiftsReceived());
	}

	/// <summary>A full card plays its free gift effects, and a pickup landing on it keeps them playing.</summary>
	[Fact]
	public void AFullCardKeepsItsFreeGiftEffectsWhenAPickupLands()
	{
		cArrestCardDisplay card = Main.UIManager.TryGetPage(cPage.ePage.TITLE_SCREEN).GetComponentInChildren<cArrestCardDisplay>();
		GameObject effects = card.GetComponentsInChildren<Transform>(true).Single(t => t.name == "m_FreeGiftPFX").gameObject;
		CatchRobbers(Economy.GetCaughtRobbersForLootBag());
		Assert.True(effects.activeSelf);

		card.GetComponentInChildren<cPickupDestination>().PickupKilled(1);
		Assert.True(effects.activeSelf);
	}

	/// <summary>A card gone with the game that closed is no longer called when the robbers caught change.</summary>
	[Fact]
	public void ACardGoneWithTheGameIsNoLongerCalled()
	{
		Restart();
		foreach (System.Delegate handler in cSaveDataComponent_Player.cSaveDataPlayer.OnRobbersCaughtChanged.GetInvocationList())
			if (handler.Target is UnityEngine.Object card) Assert.True(card != null);
	}

	/// <summary>Short of the card, the button opens nothing and spends nothing; over it, only the card's robbers are spent.</summary>
	[Fact]
	public void TheFreeGiftOpensOnlyWhenTheCardIsFull()
	{
		int needed = Economy.GetCaughtRobbersForLootBag();
		CatchRobbers(needed - 1);

		m_Host.Press(cButton.eButton.ARREST_CARD_BUTTON);
		m_Host.Wait(1f);
		Assert.False(ResultsShown());
		Assert.Equal(needed - 1, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(0, Main.SaveDataPlayer.GetFreeGiftsReceived());

		CatchRobbers(3);
		m_Host.Press(cButton.eButton.ARREST_CARD_BUTTON);
		Assert.True(ResultsShown());
		Assert.Equal(2, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(1, Main.SaveDataPlayer.GetFreeGiftsReceived());
	}

	/// <summary>With every loot item owned, the free gift's item is a duplicate: it is paid in the economy's duplicate coins.</summary>
	[Fact]
	public void ADuplicateItemIsPaidInCoins()
	{
		for (int c = 0; c < Main.CharacterManager.m_Characters.Count; c++)
			for (int item = 0; item < Main.CharacterManager.m_Characters[c].m_CharacterLootItems.Length; item++)
				Main.SaveDataPlayer.SetCharacterLootItemUnlocked(c, item, true);
		int owned = UnlockedItems().Count;
		CatchRobbers(Economy.GetCaughtRobbersForLootBag());
		int coins = Main.Coins.PersistedBalance;

		m_Host.Press(cButton.eButton.ARREST_CARD_BUTTON);
		Assert.True(ResultsShown());
		Assert.True(TapThroughResults());

		Restart();
		Assert.Equal(eCurrencyType.COINS, Economy.m_DuplicateCurrencyType);
		Assert.Equal(coins + Economy.m_DuplicateCurrencyAmount, Main.Coins.PersistedBalance);
		Assert.Equal(owned, UnlockedItems().Count);
	}
}

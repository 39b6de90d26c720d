using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The characters: the gallery (cCharacterScreen, cCharacterPanel), picking the character the runs use, a character
/// won by collecting its loot items (cCharacterUnlockScreen), an environment's own character, and all of it kept in the save.
/// </summary>
public class CharacterTests : GameTest
{
	/// <summary>A common character of London, with three loot items (data/cCharacterData/Character06_QueensGuard.json).</summary>
	const string RoyalGuard = "character_queensguard";
	/// <summary>An epic character of London, bought for money (Character16_Queen.json).</summary>
	const string TheQueen = "character_thequeen";
	/// <summary>The starter character (index 0 of the characters by rarity, Character01_EnglishPolice.json).</summary>
	const string EnglishPolice = "character_englishpolice";
	/// <summary>New York's own character (m_DefaultUnlocked, Character02_AmericanPolice.json).</summary>
	const string AmericanPolice = "character_americanpolice";

	static cCharacterData Character(string soomlaId)
	{
		return Main.CharacterManager.GetCharacterWithSoomlaID(soomlaId);
	}

	static bool PageShown(cPage.ePage page)
	{
		return Main.UIManager.IsPageActive(page);
	}

	void EnterCharacters()
	{
		m_Host.Press(cButton.eButton.ENTER_CHARACTER_SCREEN);
		m_Host.Wait(1f);
		Assert.True(PageShown(cPage.ePage.CHARACTER_SCREEN));
	}

	/// <summary>The model the player runs with: the clone of a character's prefab under the player.</summary>
	static string PlayerModel()
	{
		return Main.CharacterController.GetComponentsInChildren<cCharacter>().Single().name;
	}

	[Fact]
	public void GalleryShowsThePanelsInViewAndPickCharacterSelectsTheOneDraggedTo()
	{
		Main.CharacterManager.GiveCharacterForFree(RoyalGuard, "Test", false);
		EnterCharacters();

		// The list opens on the selected starter: only the panels in view are listed, the starter (selected) and New
		// York's own character (not owned, not for sale) offering neither a pick nor a price.
		string guard = Character(RoyalGuard).GetCharacterName();
		Assert.Contains("\"2/" + Main.CharacterManager.GetNumOfCharacters() + "\"", m_Host.Screen());
		Assert.Contains("\"" + Character(AmericanPolice).GetCharacterName() + "\"", m_Host.Screen());
		Assert.DoesNotContain("\"" + guard + "\"", m_Host.Screen());
		Assert.False(m_Host.Offers(cButton.eButton.PICK_CHARACTER));
		Assert.False(m_Host.Offers(cButton.eButton.PURCHASE_CHARACTER));

		Assert.True(DragToCharacter(guard));
		Assert.True(m_Host.Press(cButton.eButton.PICK_CHARACTER));
		Assert.Equal(RoyalGuard, Main.Characters.SelectedItem);
		Assert.False(m_Host.Offers(cButton.eButton.PICK_CHARACTER));

		m_Host.Press(cButton.eButton.EXIT_CHARACTER_SCREEN);
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		m_Host.Wait(1f);
		Assert.Equal(cGameManager.eState.PLAYING, Main.GameManager.m_State);
		Assert.Equal(Character(RoyalGuard).m_CharacterPrefab.name + "(Clone)", PlayerModel());
	}

	/// <summary>On a screen tall enough for the whole list (its viewport as high as its content), the list opens in place.</summary>
	[Fact]
	public void AListNoHigherThanItsViewOpensInPlace()
	{
		cScrollViewScroller scroller = Main.CharacterScreen.m_ContentHandler.m_ScrollView;
		scroller.m_ViewportRectTrans.sizeDelta = scroller.m_ContentRectTrans.sizeDelta;
		EnterCharacters();
		Assert.False(float.IsNaN(scroller.m_ContentRectTrans.localPosition.y));
	}

	[Fact]
	public void CollectingAllOfACharactersItemsUnlocksItWithTheUnlockScreen()
	{
		cCharacterData guard = Character(RoyalGuard);

		// As a loot bag gives an item: the item saved, then the character manager told.
		for (int item = 0; item < 2; item++)
		{
			Main.SaveDataPlayer.SetCharacterLootItemUnlocked(guard.m_Index, item, true);
			Main.CharacterManager.CharacterItemUnlocked(guard.m_Index);
		}
		m_Host.Wait(1f);
		Assert.False(guard.m_Unlocked);
		Assert.False(PageShown(cPage.ePage.CHARACTER_WON_SCREEN));

		Main.SaveDataPlayer.SetCharacterLootItemUnlocked(guard.m_Index, 2, true);
		Main.CharacterManager.CharacterItemUnlocked(guard.m_Index);
		m_Host.Wait(1f);

		Assert.True(guard.m_Unlocked);
		Assert.Equal(1, Main.FatStoreManager.GetItemBalance(RoyalGuard));
		Assert.True(PageShown(cPage.ePage.CHARACTER_WON_SCREEN));
		Assert.Same(guard, Main.CharacterManager.GetLastAwardedCharacter());
		Assert.Contains("\"" + guard.GetCharacterName() + "\"", m_Host.Screen());
		// The character won is selected once its screen is in.
		Assert.Equal(RoyalGuard, Main.Characters.SelectedItem);

		m_Host.Press(cButton.eButton.SHARE_CHARACTER_LEAVE);
		m_Host.Wait(1f);
		Assert.False(PageShown(cPage.ePage.CHARACTER_WON_SCREEN));
	}

	[Fact]
	public void CharacterBoughtForMoneyIsUnlockedShownAsWonAndSelected()
	{
		EnterCharacters();
		Assert.True(DragToCharacter(Character(TheQueen).GetCharacterName()));

		Soomla.Store.SoomlaStore.TestPaysNextMarketPurchase = true;
		Assert.True(m_Host.Press(cButton.eButton.PURCHASE_CHARACTER));
		m_Host.Wait(1f);

		Assert.True(Character(TheQueen).m_Unlocked);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.True(PageShown(cPage.ePage.CHARACTER_WON_SCREEN));
		Assert.Equal(TheQueen, Main.Characters.SelectedItem);
	}

	[Fact]
	public void UnpaidCharacterPurchaseLeavesNothingExpected()
	{
		EnterCharacters();
		Assert.True(DragToCharacter(Character(TheQueen).GetCharacterName()));
		Assert.True(m_Host.Press(cButton.eButton.PURCHASE_CHARACTER));
		m_Host.Wait(1f);
		Assert.False(Character(TheQueen).m_Unlocked);

		// A pack bought later gives the Queen among its characters, selecting none and showing no won screen.
		Soomla.Store.SoomlaStore.TestPaysNextMarketPurchase = true;
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		Assert.True(m_Host.Press(ElneRex.Store.FatStore.CHARACTER_PACK_EPIC_ITEM_ID));
		m_Host.Wait(1f);

		Assert.True(Character(TheQueen).m_Unlocked);
		Assert.False(PageShown(cPage.ePage.CHARACTER_WON_SCREEN));
		Assert.Equal(EnglishPolice, Main.Characters.SelectedItem);
	}

	[Fact]
	public void SelectionAndUnlocksAreKeptAcrossARestart()
	{
		Main.CharacterManager.GiveCharacterForFree(RoyalGuard, "Test", false);
		Main.Characters.Select(RoyalGuard);
		Main.SaveDataPlayer.SetCharacterLootItemUnlocked(Character(TheQueen).m_Index, 0, true);
		Main.TimeManager.MarkSaveDirty();
		m_Host.Wait(1f);

		Restart();

		Assert.True(Character(RoyalGuard).m_Unlocked);
		Assert.True(Character(EnglishPolice).m_Unlocked);
		Assert.False(Character(TheQueen).m_Unlocked);
		Assert.True(Main.SaveDataPlayer.IsCharacterLootItemUnlocked(Character(TheQueen).m_Index, 0));
		Assert.Equal(RoyalGuard, Main.Characters.SelectedItem);
		Assert.Equal(Character(RoyalGuard).m_CharacterPrefab.name + "(Clone)", PlayerModel());
	}
}

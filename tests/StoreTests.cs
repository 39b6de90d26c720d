using System.Linq;
using ElneRex.Store;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Buying with coins (blind bags in the store, loot items on the character screen) and with real money
/// (through cFatStoreManager, as the store's cStoreItemIAP buttons do), against the billing stand-in.
/// </summary>
public class StoreTests : GameTest
{
	/// <summary>A common character bought for money, with three loot items (data/cCharacterData/Character06_QueensGuard.json).</summary>
	const string RoyalGuard = "character_queensguard";
	/// <summary>An epic character bought for money (Character16_Queen.json).</summary>
	const string TheQueen = "character_thequeen";

	static cEconomyData Economy { get { return Main.GameManager.m_EconomyData; } }

	static bool PageShown(cPage.ePage page)
	{
		return Main.UIManager.IsPageActive(page);
	}

	/// <summary>A touch on that item's button, which the screen shows.</summary>
	void Click(Component item)
	{
		Assert.True(m_Host.Press(item.GetComponent<Button>()));
	}

	void EnterStore()
	{
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		Assert.True(PageShown(cPage.ePage.STORE_SCREEN));
	}

	static cStoreItemNormal Bag(cStoreItemNormal.eStoreItem bag)
	{
		return Object.FindObjectsOfType<cStoreItemNormal>().Single(i => i.m_StoreItem == bag);
	}

	static cStoreItemIAP MarketItem(string soomlaId)
	{
		return Object.FindObjectsOfType<cStoreItemIAP>().Single(i => i.m_SoomlaItemID == soomlaId && i.GetComponentInParent<cStoreScreen>() != null);
	}

	static int LootItemsOwned()
	{
		return Main.CharacterManager.m_Characters.Sum(c => Enumerable.Range(0, 3).Count(i => Main.SaveDataPlayer.IsCharacterLootItemUnlocked(c.m_Index, i)));
	}

	void EnterCharacters()
	{
		m_Host.Press(cButton.eButton.ENTER_CHARACTER_SCREEN);
		m_Host.Wait(1f);
		Assert.True(PageShown(cPage.ePage.CHARACTER_SCREEN));
	}

	/// <summary>The Royal Guard with its first two loot items found, so its last one is for sale (LAST_ONLY), on the character screen.</summary>
	cCharacterData EnterCharactersWithLastItemForSale()
	{
		cCharacterData guard = Main.CharacterManager.GetCharacterWithSoomlaID(RoyalGuard);
		Main.SaveDataPlayer.SetCharacterLootItemUnlocked(guard.m_Index, 0, true);
		Main.SaveDataPlayer.SetCharacterLootItemUnlocked(guard.m_Index, 1, true);
		EnterCharacters();
		return guard;
	}

	static cButton PanelButton(string soomlaId, cButton.eButton value)
	{
		cCharacterPanel panel = Object.FindObjectsOfType<cCharacterPanel>().Single(p => p.m_Character.m_SoomlaID == soomlaId);
		return panel.GetComponentsInChildren<cButton>(true).Single(b => b.m_Button == value);
	}

	//=============================================================================================
	// With coins
	//=============================================================================================

	[Fact]
	public void BlindBagBoughtWithCoinsTakesTheCoinsAndGivesItsReward()
	{
		int cost = Economy.m_CommonBlindBagCost;
		Main.Coins.DepositReward(cost - Main.Coins.PersistedBalance, "Test");
		int itemsBefore = LootItemsOwned();
		EnterStore();

		Click(Bag(cStoreItemNormal.eStoreItem.COMMON_BAG));
		m_Host.Wait(1f);

		Assert.True(PageShown(cPage.ePage.LOOT_BAG_RESULTS_SCREEN));
		Assert.False(PageShown(cPage.ePage.NOT_ENOUGH_COINS_SCREEN));
		// The bag's reward is given at once: coins (held back from the display until they land) or a loot item.
		int coinsWon = Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.COINS);
		Assert.Equal(0, Main.Coins.PersistedBalance - coinsWon);
		Assert.True(coinsWon > 0 || LootItemsOwned() == itemsBefore + 1);
	}

	[Fact]
	public void BlindBagShortOfCoinsShowsNotEnoughCoinsAndTakesNothing()
	{
		int balance = Main.Coins.PersistedBalance;
		Assert.True(balance < Economy.m_CommonBlindBagCost);
		int itemsBefore = LootItemsOwned();
		EnterStore();

		Click(Bag(cStoreItemNormal.eStoreItem.COMMON_BAG));
		m_Host.Wait(1f);

		Assert.True(PageShown(cPage.ePage.NOT_ENOUGH_COINS_SCREEN));
		Assert.True(Main.PopupManager.IsPopupShown(cPopupManager.ePopup.NOT_ENOUGH_COINS));
		Assert.False(PageShown(cPage.ePage.LOOT_BAG_RESULTS_SCREEN));
		Assert.Equal(balance, Main.Coins.PersistedBalance);
		Assert.Equal(itemsBefore, LootItemsOwned());
	}

	[Fact]
	public void LootItemBoughtWithCoinsTakesTheCoinsAndGivesTheItem()
	{
		int cost = Economy.GetLootItemData(eCharacterRarity.COMMON).m_BuyCost;
		Main.Coins.DepositReward(cost - Main.Coins.PersistedBalance, "Test");
		cCharacterData guard = EnterCharactersWithLastItemForSale();

		m_Host.Press(cButton.eButton.CHARACTER_BUY_ITEM);
		m_Host.Wait(1f);

		Assert.Equal(0, Main.Coins.PersistedBalance);
		Assert.True(Main.SaveDataPlayer.IsCharacterLootItemUnlocked(guard.m_Index, 2));
		Assert.False(PageShown(cPage.ePage.NOT_ENOUGH_COINS_SCREEN));
	}

	[Fact]
	public void LootItemShortOfCoinsShowsNotEnoughCoinsAndTakesNothing()
	{
		int cost = Economy.GetLootItemData(eCharacterRarity.COMMON).m_BuyCost;
		Main.Coins.Draw(Main.Coins.PersistedBalance - (cost - 1), "Test");
		cCharacterData guard = EnterCharactersWithLastItemForSale();

		m_Host.Press(cButton.eButton.CHARACTER_BUY_ITEM);
		m_Host.Wait(1f);

		Assert.True(PageShown(cPage.ePage.NOT_ENOUGH_COINS_SCREEN));
		Assert.True(Main.PopupManager.IsPopupShown(cPopupManager.ePopup.NOT_ENOUGH_COINS));
		Assert.Equal(cost - 1, Main.Coins.PersistedBalance);
		Assert.False(Main.SaveDataPlayer.IsCharacterLootItemUnlocked(guard.m_Index, 2));
	}

	//=============================================================================================
	// With real money
	//=============================================================================================

	[Theory]
	[InlineData(FatStore.COIN_PACK_MEGA_ITEM_ID)]
	[InlineData(FatStore.REMOVE_ADVERTS_01_ITEM_ID)]
	public void RealMoneyPurchaseStartsAndComesBackUnpaidGivingNothing(string soomlaId)
	{
		int balance = Main.Coins.PersistedBalance;
		EnterStore();

		Click(MarketItem(soomlaId));
		Assert.True(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Contains(soomlaId, Main.InAppPurchasing.KnownToBeInProgress);
		m_Host.Wait(1f);

		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Equal(balance, Main.Coins.PersistedBalance);
		Assert.False(Main.NoAds.Owned);
		Assert.Equal(0, Main.FatStoreManager.GetItemBalance(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
	}

	[Fact]
	public void PaidCoinPackAddsItsCoinsAndPaidNoAdsIsOwned()
	{
		int balance = Main.Coins.PersistedBalance;
		EnterStore();

		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.COIN_PACK_MEGA_ITEM_ID));
		m_Host.Wait(1f);
		Assert.Equal(balance + FatStore.COIN_PACK_MEGA_GOOD.CurrencyAmount, Main.Coins.PersistedBalance);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));

		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
		m_Host.Wait(1f);
		Assert.True(Main.NoAds.Owned);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
	}

	[Fact]
	public void OwnedLifetimeItemIsNotBoughtAgain()
	{
		EnterStore();
		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
		m_Host.Wait(1f);
		Assert.True(Main.NoAds.Owned);

		Click(MarketItem(FatStore.REMOVE_ADVERTS_01_ITEM_ID));

		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Equal(1, Main.FatStoreManager.GetItemBalance(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
	}

	[Fact]
	public void PurchaseIsRefusedWhileAnotherIsInProgress()
	{
		EnterCharacters();

		// The first purchase starts from its button; the second comes before the store's answer.
		Click(PanelButton(RoyalGuard, cButton.eButton.PURCHASE_CHARACTER));
		Assert.Equal(new[] { RoyalGuard }, Main.InAppPurchasing.KnownToBeInProgress);
		Click(PanelButton(TheQueen, cButton.eButton.PURCHASE_CHARACTER));
		Assert.Equal(new[] { RoyalGuard }, Main.InAppPurchasing.KnownToBeInProgress);

		m_Host.Wait(1f);
		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Equal(0, Main.FatStoreManager.GetItemBalance(RoyalGuard));
		Assert.Equal(0, Main.FatStoreManager.GetItemBalance(TheQueen));
	}

	//=============================================================================================
	// What the store shows, restore and cancel, and what the paid items do
	//=============================================================================================

	[Fact]
	public void StoreItemsShowTheirNamesDescriptionsAndPrices()
	{
		EnterStore();

		cStoreItemIAP pack = MarketItem(FatStore.COIN_PACK_MEGA_ITEM_ID);
		Assert.Equal(I2.Loc.LocalizationManager.GetTermTranslation(FatStore.COIN_PACK_MEGA_GOOD.Name), pack.m_ItemName.text);
		Assert.Equal(I2.Loc.LocalizationManager.GetTermTranslation(FatStore.REMOVE_ADVERTS_01_GOOD.Description), MarketItem(FatStore.REMOVE_ADVERTS_01_ITEM_ID).m_ItemDescription.text);
		// The market has given no price (none cached either): the fallback.
		Assert.Equal("N/A", pack.m_ItemPrice.text);
		foreach (cStoreItemIAP item in Object.FindObjectsOfType<cStoreItemIAP>().Where(i => i.GetComponentInParent<cStoreScreen>() != null))
		{
			Assert.False(string.IsNullOrEmpty(item.m_ItemName.text), item.m_SoomlaItemID);
			Assert.False(string.IsNullOrEmpty(item.m_ItemDescription.text), item.m_SoomlaItemID);
			Assert.Equal("N/A", item.m_ItemPrice.text);
		}
		Assert.Equal(Economy.m_CommonBlindBagCost.ToString(), Bag(cStoreItemNormal.eStoreItem.COMMON_BAG).m_ItemPrice.text);
	}

	[Fact]
	public void RestorePurchasesRunsAndFinishesGivingBackWhatTheAccountOwns()
	{
		EnterStore();
		cRestorePurchases restore = Object.FindObjectOfType<cRestorePurchases>();

		Assert.True(m_Host.Press(restore.GetComponent<Button>()));
		Assert.True(restore.m_IsRestoring);
		m_Host.Wait(1f);
		Assert.False(restore.m_IsRestoring);
		Assert.False(Main.NoAds.Owned);

		SoomlaStore.TestRestorableProductIds.Add(FatStore.REMOVE_ADVERTS_01_PRODUCT_ID);
		try
		{
			m_Host.Press("Restore purchases");
			m_Host.Wait(1f);
		}
		finally
		{
			SoomlaStore.TestRestorableProductIds.Clear();
		}
		Assert.False(restore.m_IsRestoring);
		Assert.True(Main.NoAds.Owned);
	}

	[Fact]
	public void CancelPurchasesEndsThePurchaseInProgressGivingNothing()
	{
		int balance = Main.Coins.PersistedBalance;
		EnterStore();
		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.COIN_PACK_MEGA_ITEM_ID));
		Assert.True(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));

		Assert.True(m_Host.Press("Cancel purchases"));
		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
		m_Host.Wait(1f);

		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Equal(balance, Main.Coins.PersistedBalance);
	}

	[Fact]
	public void PaidNoAdsStopsAdverts()
	{
		Main.SaveDataStats.SetNumberOfCompletedRuns(Main.TweakablesManager.m_nNumberOfRunsBeforeFirstInterstitial);
		Assert.True(Main.GameManager.ShouldShowAdverts());
		EnterStore();

		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
		m_Host.Wait(1f);

		Assert.False(Main.GameManager.ShouldShowAdverts());
	}

	/// <summary>A loot bag's coins, as the game gives a bag of coins (the same roll each time): what the balance gains.</summary>
	int CoinsFromABag()
	{
		int before = Main.Coins.PersistedBalance;
		UnityEngine.Random.InitState(1234);
		Main.PopupManager.TryShowPopup(cPopupManager.ePopup.LOOT_BAG_RESULTS, true, false, true);
		Main.LootBagResultsPopup.SetupLootBag(eLootBagType.BLIND_BAG, eEnvironment.NOT_SET, eLootBagRarity.COMMON, eLootBagReward.CURRENCY, false, false);
		Main.PopupManager.HidePopup(cPopupManager.ePopup.LOOT_BAG_RESULTS);
		m_Host.Wait(1f);
		return Main.Coins.PersistedBalance - before;
	}

	[Fact]
	public void PaidCoinDoublerDoublesCoinRewards()
	{
		int coins = CoinsFromABag();
		Assert.True(coins > 0);
		EnterStore();

		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.COIN_DOUBLER_01_ITEM_ID));
		m_Host.Wait(1f);
		Assert.Equal(1, Main.FatStoreManager.GetItemBalance(FatStore.COIN_DOUBLER_01_ITEM_ID));

		Assert.Equal(2 * coins, CoinsFromABag());
	}

	[Fact]
	public void PaidCharacterPackUnlocksItsCharactersAndIsNoLongerOffered()
	{
		EnterStore();
		cStoreItemIAP pack = MarketItem(FatStore.CHARACTER_PACK_COMMON_ITEM_ID);

		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(pack);
		m_Host.Wait(1f);

		Assert.All(Main.CharacterManager.m_Characters.Where(c => c.m_Rarity == eCharacterRarity.COMMON), c => Assert.True(c.m_Unlocked, c.m_SoomlaID));
		Assert.DoesNotContain(Main.CharacterManager.m_Characters, c => c.m_Rarity == eCharacterRarity.RARE && c.m_Unlocked);

		m_Host.Press(cButton.eButton.EXIT_STORE_SCREEN);
		m_Host.Wait(1f);
		EnterStore();
		Assert.False(pack.gameObject.activeSelf);
		Assert.True(MarketItem(FatStore.CHARACTER_PACK_RARE_ITEM_ID).gameObject.activeSelf);
	}

	//=============================================================================================
	// The coins shown
	//=============================================================================================

	[Fact]
	public void CoinsShownFollowTheBalanceLessCoinsStillFlying()
	{
		cCoinsDisplay display = Object.FindObjectOfType<cCoinsDisplay>();
		int before = Main.Coins.PersistedBalance;
		Assert.Equal(before.ToString(), display.m_Text.text);

		// A bag of coins: banked at once, held back from the counter until they have flown to it.
		Main.PopupManager.TryShowPopup(cPopupManager.ePopup.LOOT_BAG_RESULTS, true, false, true);
		Main.LootBagResultsPopup.SetupLootBag(eLootBagType.BLIND_BAG, eEnvironment.NOT_SET, eLootBagRarity.COMMON, eLootBagReward.CURRENCY, false, false);
		int won = Main.Coins.PersistedBalance - before;
		Assert.True(won > 0);
		m_Host.Wait(0.5f);
		Assert.Equal(before.ToString(), display.m_Text.text);

		for (int i = 0; i < 10 && PageShown(cPage.ePage.LOOT_BAG_RESULTS_SCREEN); i++)
		{
			m_Host.Wait(1f);
			if (m_Host.Offers(cButton.eButton.CONTINUE_LOOT_BAG_RESULTS)) m_Host.Press(cButton.eButton.CONTINUE_LOOT_BAG_RESULTS);
		}
		m_Host.Wait(2f);
		Assert.Equal(0, Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.COINS));
		Assert.Equal((before + won).ToString(), display.m_Text.text);
	}

	[Fact]
	public void AddCoinsIconShowsOnTheTitleOnlyAndOpensTheStore()
	{
		cCoinsDisplay display = Object.FindObjectOfType<cCoinsDisplay>();
		Assert.True(Main.AddCoinsIcon.gameObject.activeInHierarchy);

		Click(Main.AddCoinsIcon);
		m_Host.Wait(1f);

		Assert.True(PageShown(cPage.ePage.STORE_SCREEN));
		Assert.False(Main.AddCoinsIcon.gameObject.activeInHierarchy);
		// The coins stay shown in the store.
		Assert.True(display.isActiveAndEnabled);
	}
}

using System.IO;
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
		Assert.True(DragToCharacter(guard.GetCharacterName()));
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

	/// <summary>A common bag bought in the store, its roll fixed to coins: the coins it gives, still flying to the counter.</summary>
	int BuyABagOfCoins()
	{
		UnityEngine.Random.InitState(2);
		Click(Bag(cStoreItemNormal.eStoreItem.COMMON_BAG));
		m_Host.Wait(0.5f);
		Assert.True(PageShown(cPage.ePage.LOOT_BAG_RESULTS_SCREEN));
		return Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.COINS);
	}

	/// <summary>Taps through the bag's results until they close, and lets the coins land.</summary>
	void CloseResults()
	{
		Assert.True(TapThroughResults());
		m_Host.Wait(1f);
	}

	/// <summary>The bag's cost is taken and its coins banked at once; the counter shows them only once they have flown to it.</summary>
	[Fact]
	public void BlindBagBoughtWithCoinsTakesThemAndGivesItsCoinsShownAsTheyLand()
	{
		cCoinsDisplay display = Object.FindObjectOfType<cCoinsDisplay>();
		Main.Coins.DepositReward(Economy.m_CommonBlindBagCost - Main.Coins.PersistedBalance, "Test");
		EnterStore();

		int won = BuyABagOfCoins();
		Assert.True(won > 0);
		Assert.Equal(won, Main.Coins.PersistedBalance);
		Assert.Equal("0", display.m_Text.text);

		CloseResults();
		Assert.Equal(0, Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.COINS));
		Assert.Equal(won.ToString(), display.m_Text.text);
	}

	/// <summary>Coins that come in the frame the coins panel is hidden show once it is back, and so do later ones.</summary>
	[Fact]
	public void CoinsThatComeAsTheCoinsPanelHidesShowWhenItIsBack()
	{
		cCoinsDisplay display = Object.FindObjectOfType<cCoinsDisplay>();
		Main.Coins.DepositReward(50, "Test");
		Main.TopBarScreen.SetPanelsVisible(false, false, false);
		m_Host.Wait(1f);
		Main.TopBarScreen.SetPanelsVisible(false, false, true);
		m_Host.Wait(1f);
		Assert.Equal(Main.Coins.PersistedBalance.ToString(), display.m_Text.text);
		Main.Coins.DepositReward(50, "Test");
		m_Host.Wait(1f);
		Assert.Equal(Main.Coins.PersistedBalance.ToString(), display.m_Text.text);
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

	[Fact]
	public void RealMoneyPurchaseStartsAndComesBackUnpaidGivingNothing()
	{
		int balance = Main.Coins.PersistedBalance;
		EnterStore();

		Click(MarketItem(FatStore.COIN_PACK_MEGA_ITEM_ID));
		Assert.True(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Contains(FatStore.COIN_PACK_MEGA_ITEM_ID, Main.InAppPurchasing.KnownToBeInProgress);
		m_Host.Wait(1f);

		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Equal(balance, Main.Coins.PersistedBalance);
	}

	[Fact]
	public void PaidCoinPackAddsItsCoins()
	{
		int balance = Main.Coins.PersistedBalance;
		EnterStore();

		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.COIN_PACK_MEGA_ITEM_ID));
		m_Host.Wait(1f);
		Assert.Equal(balance + FatStore.COIN_PACK_MEGA_GOOD.CurrencyAmount, Main.Coins.PersistedBalance);
		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
	}

	//=============================================================================================
	// What the store shows, restore and cancel, and what the paid items do
	//=============================================================================================

	/// <summary>
	/// The real-money items show the catalogue's names and descriptions; for a price the market's last one, kept from an
	/// earlier start, else N/A; a sale in the remote data badges that item alone, one for the VIP pass (not sold here) none.
	/// </summary>
	[Fact]
	public void StoreItemsShowTheirNamesPricesAndSales()
	{
		string data = Path.Combine(m_SaveDir, "data");
		foreach (string file in Directory.GetFiles(cHost.FindDataFolder(), "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(data, Path.GetRelativePath(cHost.FindDataFolder(), file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		string tweakables = Path.Combine(data, "server", "remotedata", "tweakables.xml");
		File.WriteAllText(tweakables, File.ReadAllText(tweakables).Replace("<CoinDoubler>0<", "<CoinDoubler>25<").Replace("<VIP_Pass>0<", "<VIP_Pass>10<"));
		PlayerPrefs.SetString("RealMoney_" + FatStore.COIN_PACK_MEGA_ITEM_ID + System.Environment.NewLine, "$9.99");
		PlayerPrefs.Save();
		m_Host.Shutdown();
		m_Host.Boot(data, m_SaveDir);
		EnterStore();

		string screen = m_Host.Screen();
		Assert.Contains("m_ItemName=\"Mega Coin Pack\" | m_ItemDescription=\"Mega Coin Pack\" | m_ItemPrice=\"$9.99\"", screen);
		Assert.Contains("m_ItemName=\"Remove Adverts\" | m_ItemDescription=\"Remove ads forever\" | m_ItemPrice=\"N/A\"", screen);
		Assert.Contains("Sale text=\"25% OFF\" | m_ItemName=\"Coin Doubler\"", screen);
		Assert.Single(screen.Split("Sale text").Skip(1));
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

		// The wait for the store's answer covers the store, holding the cancel.
		Assert.True(WaitUntil(() => m_Host.Offers("Cancel purchases"), 0.4f));
		Assert.False(m_Host.Offers("Restore purchases"));
		Assert.True(m_Host.Press("Cancel purchases"));
		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
		m_Host.Wait(1f);

		Assert.False(PageShown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Equal(balance, Main.Coins.PersistedBalance);
	}

	[Fact]
	public void PaidCoinDoublerDoublesCoinRewards()
	{
		Main.Coins.DepositReward(2 * Economy.m_CommonBlindBagCost, "Test");
		EnterStore();
		int coins = BuyABagOfCoins();
		Assert.True(coins > 0);
		CloseResults();

		SoomlaStore.TestPaysNextMarketPurchase = true;
		Click(MarketItem(FatStore.COIN_DOUBLER_01_ITEM_ID));
		m_Host.Wait(1f);

		Assert.Equal(2 * coins, BuyABagOfCoins());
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

using System.IO;
using System.Xml.Linq;
using Xunit;

/// <summary>Boot to the title, privacy consent, deep links and the remote tweakables.</summary>
public class BootTests : GameTest
{
	/// <summary>A new player's first boot, the privacy page not yet answered.</summary>
	public BootTests() : base(false)
	{
	}

	[Theory]
	[InlineData(cButton.eButton.ACCEPT_PRIVACY)]
	[InlineData(cButton.eButton.DENY_PRIVACY)]
	public void PrivacyConsentIsAskedAtEveryBootUntilAnswered(cButton.eButton answer)
	{
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.PRIVACY_SCREEN));

		// Not answered: asked again.
		Restart();
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.PRIVACY_SCREEN));

		// Answered either way: never asked again.
		m_Host.Press(answer);
		m_Host.Wait(1f);
		Assert.False(Main.UIManager.IsPageActive(cPage.ePage.PRIVACY_SCREEN));
		Restart();
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.TITLE_SCREEN));
		Assert.False(Main.UIManager.IsPageActive(cPage.ePage.PRIVACY_SCREEN));
	}

	/// <summary>An object of the scene ticked to turn off on Android stays on where it loads off Android, as here.</summary>
	[Fact]
	public void AnObjectTurnedOffOnAndroidStaysOnElsewhere()
	{
		UnityEngine.GameObject shown = new UnityEngine.GameObject("Android only off");
		shown.SetActive(false);
		shown.AddComponent<ElneRex.UI.cDisableOnDevice>().m_DisableOnAndroid = true;
		shown.SetActive(true);
		Assert.True(shown.activeSelf);
	}

	[Fact]
	public void AFreeGiftDeepLinkGoesToTheFreeGiftAndItsLeaveBackToTheTitle()
	{
		// The app opened with the link, as the start's --link does.
		m_Host.Shutdown();
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir, "game://FreeGift/");

		Assert.Equal(cGameManager.eState.FREE_GIFT_ENTER, Main.GameManager.m_State);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.FREE_GIFT_SCREEN));
		Assert.False(Main.UIManager.IsPageActive(cPage.ePage.TITLE_SCREEN));
		// The privacy page, opened over it for a new player, covers its leave button until answered; then the leave goes back to the title.
		Assert.False(m_Host.Offers(cButton.eButton.FREE_GIFT_LEAVE));
		Assert.True(m_Host.Press(cButton.eButton.ACCEPT_PRIVACY));
		Assert.True(m_Host.Press(cButton.eButton.FREE_GIFT_LEAVE));
		m_Host.Wait(1f);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.TITLE_SCREEN));
	}

	[Fact]
	public void AnUnknownDeepLinkOnlyAlerts()
	{
		string log = Logged(() => { m_Host.Command("link game://Nowhere"); m_Host.Wait(1f); });

		Assert.Contains("Deep Link - Nowhere", log);
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.TITLE_SCREEN));
		Assert.False(Main.UIManager.IsPageActive(cPage.ePage.FREE_GIFT_SCREEN));
	}

	[Fact]
	public void TweakablesFromTheRemoteDataReachTheGame()
	{
		XElement tweakables = XElement.Load(Path.Combine(cHost.FindDataFolder(), "server", "remotedata", "tweakables.xml"));
		int initialCoins = (int)tweakables.Element("initialCoins");

		Assert.True(Main.TweakablesManager.HasRemoteDataBeenProcessed);
		// cGameManager, the ITweakable, hands the initial coins to the coins, which give them to the new player.
		Assert.Equal(initialCoins, Main.Coins.StartingAmount);
		Assert.Equal(initialCoins, Main.Coins.BalanceToReport);
		Assert.Equal((int)tweakables.Element("numberOfRunsBeforeFirstInterstitial"), Main.TweakablesManager.m_nNumberOfRunsBeforeFirstInterstitial);
		Assert.Equal((int)tweakables.Element("disableAdsPopupTime"), Main.TweakablesManager.m_DisableAdsPopupTime);
		Assert.Equal((float)tweakables.Element("loadingHighTimer"), Main.TweakablesManager.GetQualityRemoteTimer(cQualityManager.eQuality.HIGH));

		// Given once: not again at the next boot.
		Restart();
		Assert.Equal(initialCoins, Main.Coins.BalanceToReport);
	}
}

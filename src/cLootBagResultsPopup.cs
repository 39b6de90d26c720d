/*
 * Runs the loot bag results popup as a small state machine. SetupLootBag picks and grants the
 * whole result up front: a tutorial item, a currency amount or a character loot item, plus an
 * optional clue. It then shows the closed bag. Each Continue call moves LOOT_BAG to CLUE (when a
 * clue was given), then to CURRENCY or ITEM, and finally to INVALID, which accepts the reward and
 * closes. RefreshUI plays the outgoing state's out animation and sets m_fTransitionTimer; Update
 * counts it down and calls SwitchUI, which builds the incoming state's panels and records it in
 * m_PreviousState. Pending pickup amounts added when rewards are granted are removed when the
 * matching UI pickups spawn, and a watched video rerolls a duplicate item or pays the coins again.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OnAwake must run before SetupLootBag, since it fills m_FTUERewards and publishes this instance
/// through Main.LootBagResultsPopup.
/// </summary>
public class cLootBagResultsPopup : MonoBehaviour, IAwake
{
    /// <summary>
    /// Animator hashes are computed once and shared by all instances; the appear hash is passed to
    /// Animator.Play as a state, the open hash to SetTrigger as a trigger parameter.
    /// </summary>
    public static int m_LootBagAppearStringHash = Animator.StringToHash("LootBag_Appear");
    public static int m_LootBagOpenStringHash = Animator.StringToHash("Lootbag_Open");

#region Attributes

    [Header("Loot Bag")]
    public GameObject m_LootBagRootObject;
    public Animator m_LootBagAnimator;
    public AnimationClip m_LootBagRemoveClip;
    public AnimationClip m_LootBagOpenClip;
    /// <summary>
    /// Indexed by eLootBagRarity cast to int; SwitchUI hides every entry and then shows the one for
    /// the current rarity, or the FREE entry when a gift box is forced.
    /// </summary>
    public GameObject[] m_LootBags;

    [Header("Stolen Item")]
    public GameObject m_StolenItemRootObject;
    public Animation m_StolenItemRootAnimation;
    public AnimationClip m_StolenItemOutClip;
    public AnimationClip m_StolenItemInClip;
    public GameObject m_StolenItemProgressPanel;
    public GameObject m_StolenItemVideoPanel;
    /// <summary>
    /// These per-slot arrays, along with m_StolenItemUnlockEffect and m_StolenItemFinalEffect, are
    /// indexed by loot slot and need at least cGlobalData.NUM_LOOT_ITEMS entries, because OnAwake
    /// and ProcessProgressLootItems loop over that count.
    /// </summary>
    public Image[] m_StolenItemIconsUnlocked;
    public Image[] m_StolenItemIconsLocked;
    /// <summary>
    /// Indexed by character rarity; SwitchUI switches off the first three entries and then shows
    /// the one at the character's rarity value.
    /// </summary>
    public GameObject[] m_StolenItemRarityEffects;
    public GameObject[] m_StolenItemUnlockEffect;
    public GameObject[] m_StolenItemFinalEffect;
    public Image m_StolenItemIcon;
    public TMPro.TextMeshProUGUI m_StolenItemCharacterText;
    public TMPro.TextMeshProUGUI m_StolenItemAmountText;
    public Transform m_CharacterHolder;
    public GameObject m_LastItemPFX;

    [Header("Coins")]
    public GameObject m_CoinsRootObject;
    public Animation m_CoinsRootAnimation;
    public AnimationClip m_CoinsOutClip;
    public AnimationClip m_CoinsInClip;
    public GameObject m_CoinsVideoPanel;
    public TMPro.TextMeshProUGUI m_CoinsText;

    [Header("Clue")]
    public GameObject m_ClueRootObject;
    public Animation m_ClueRootAnimation;
    public AnimationClip m_ClueOutClip;
    public AnimationClip m_ClueInClip;
    public GameObject m_CluePanel;
    public TMPro.TextMeshProUGUI m_ClueText;

    [Header("Misc")]
    public TMPro.TextMeshProUGUI m_TitleText;
    public TMPro.TextMeshProUGUI m_SubtitleText;
    public TMPro.TextMeshProUGUI m_TapToContinueText;
    public GameObject m_TapToContinuePanel;
    public Animation m_TapToContinueAnimation;
    /// <summary>
    /// Seconds added to the close timer after the last reward panel's out clip, delaying the
    /// SwitchUI call that hides the popup.
    /// </summary>
    public float m_ExtraTransitionTimeOnExit;

    /// <summary>
    /// When set, the bag view uses the free gift title and art whatever m_LootBagRarity is.
    /// </summary>
    private bool m_ForceGiftBox;
    /// <summary>
    /// True when ProcessFTUERewards supplied the reward; read on close to log the tutorial
    /// completion event.
    /// </summary>
    private bool m_FTUEReward;
    /// <summary>
    /// Coin amount after rounding and ModifyCoinsAmount; VideoWatched doubles it for display after
    /// depositing the extra.
    /// </summary>
    private int m_CurrencyAmount;

    private eLootBagReward m_LootBagReward = eLootBagReward.NONE;
    private eLootBagRarity m_LootBagRarity = eLootBagRarity.NOT_SET;
    private eLootBagType m_LootBagType = eLootBagType.NOT_SET;
    private eEnvironment m_Environment = eEnvironment.NOT_SET;
    private eCurrencyType m_CurrencyType = eCurrencyType.NOT_SET;
    private eCharacterRarity m_CharacterRarity = eCharacterRarity.NOT_SET;
    private eEnvironment m_CharacterEnvironment = eEnvironment.NOT_SET;
    /// <summary>
    /// Character and slot of the item reward, -1 while the reward is currency.
    /// ProcessProgressLootItems and the ITEM view index arrays with them, so they must be valid
    /// before ITEM is shown.
    /// </summary>
    private int m_CharacterIndex = -1;
    private int m_CharacterItem = -1;
    /// <summary>
    /// True when the drawn item was already unlocked before it was granted; it turns the grant into
    /// duplicate currency and the view into the video offer.
    /// </summary>
    private bool m_DuplicateItem;

    private Animation m_CharacterAnimator;
    /// <summary>
    /// Character model shown in the ITEM view; replaced on each ITEM build and destroyed in
    /// OnDisable.
    /// </summary>
    private GameObject m_CharacterObject;

    private bool m_CanGiveClue;
    /// <summary>
    /// m_ClueGiven routes Continue through the CLUE state; m_ClueCounted records whether the clue
    /// was actually added and so whether a clue pickup flies.
    /// </summary>
    private bool m_ClueGiven;
    private bool m_ClueCounted;

    /// <summary>
    /// m_PreviousState is the state currently on screen and m_State the one to show next; they
    /// differ while a transition is pending.
    /// </summary>
    private eState m_PreviousState = eState.INVALID;
    private eState m_State = eState.INVALID;
    /// <summary>
    /// Counts down in Update; while it is positive after a transition has started, Continue calls
    /// are ignored.
    /// </summary>
    private float m_fTransitionTimer;
    /// <summary>
    /// Whether the ad for this bag was completed; it hides the video panel and shows
    /// tap-to-continue in the ITEM and CURRENCY views.
    /// </summary>
    private bool m_VideoWatched;

    /// <summary>
    /// Slot newly unlocked by this bag, or -1; it places the unlock and final effects in
    /// ProcessProgressLootItems.
    /// </summary>
    private int m_WinSlot = -1;

    /// <summary>
    /// Holds the slot indices 0 to NUM_LOOT_ITEMS-1, filled in OnAwake and drawn from by
    /// FindRandomAvailableLootSlotForCharacter.
    /// </summary>
    private cShuffleBag<int> m_FTUERewards = new cShuffleBag<int>();
#endregion

#region Startup
    /// <summary>
    /// Clearing the shuffle bag first means a repeated call does not add each slot index twice;
    /// every slot's unlock and final effect also starts switched off.
    /// </summary>
    public void OnAwake()
    {
        m_FTUERewards.Clear();
        for (int nIndex = 0; nIndex < cGlobalData.NUM_LOOT_ITEMS; ++nIndex)
        {
            m_FTUERewards.Add(nIndex);
            m_StolenItemUnlockEffect[nIndex].SetActive(false);
            m_StolenItemFinalEffect[nIndex].SetActive(false);
        }

        Main.LootBagResultsPopup = this;
    }
#endregion // Startup

#region Unity Functions

    /// <summary>
    /// Destroys the spawned character model so a hidden popup keeps no instance under
    /// m_CharacterHolder; Unity's overloaded null check then treats the destroyed reference as null
    /// on the next build.
    /// </summary>
    private void OnDisable()
    {
        if (m_CharacterObject != null)
        {
            Destroy(m_CharacterObject);
        }
    }

    /// <summary>
    /// Drives pending transitions. Once a state change has started (m_PreviousState not INVALID),
    /// the timer runs down by frame time, and when it reaches zero SwitchUI shows m_State. Example:
    /// a 0.5 s out clip at 60 fps takes about 30 frames before the next panel appears.
    /// </summary>
    private void Update()
    {
        if (m_PreviousState != eState.INVALID && m_fTransitionTimer > 0.0f)
        {
            m_fTransitionTimer -= Time.deltaTime;
            if (m_fTransitionTimer <= 0.0f)
            {
                SwitchUI();
            }
        }
    }
    #endregion Unity Functions

    #region Loot Bag

    /// <summary>
    /// Order matters here. ProcessFTUERewards runs first, so a tutorial item overrides both
    /// forceReward and the random roll. The clue is decided and granted next, and GiveReward runs
    /// before HideUI and RefreshUI, so the reward is already saved when the bag appears. Example: a
    /// find-the-robber bag in ENVIRONMENT_1 with tutorial bags of its rarity remaining yields an
    /// ITEM without the economy roll.
    /// </summary>
    public void SetupLootBag(eLootBagType lootBagType, eEnvironment environment, eLootBagRarity lootBagRarity, eLootBagReward forceReward, bool bCanGiveClue, bool bForceGiftBox)
    {
        // Clues are refused while the crime lord cannot be caught, whatever the caller asked.
        if (!Main.EnvironmentManager.CanCatchCrimeLord())
        {
            bCanGiveClue = false;
        }

        m_LootBagType = lootBagType;
        m_LootBagRarity = lootBagRarity;
        m_Environment = environment;
        m_CanGiveClue = bCanGiveClue;
        m_ForceGiftBox = bForceGiftBox;
        bool bFTUEReward = ProcessFTUERewards();
        m_FTUEReward = bFTUEReward;

        // Cleared here and set again only by GiveLootItem for a new item, so a slot from a
        // previous bag never receives an effect.
        m_WinSlot = -1; // INIT SLOT

        // Fetched for every bag, because the clue roll below reads its m_AdditionalClueChance even
        // for tutorial rewards.
        cEconomyData.cLootBagRewardData lootBagData = Main.GameManager.m_EconomyData.GetLootBagData(m_LootBagRarity);
        if (!bFTUEReward)
        {
            // A forced reward type from the caller wins over the economy's random pick.
            m_LootBagReward = forceReward != eLootBagReward.NONE ? forceReward : Main.GameManager.m_EconomyData.GetRandomLootBagReward(m_LootBagRarity);
            switch (m_LootBagReward)
            {
                case eLootBagReward.CURRENCY:
                    {
                        cEconomyData.cCurrencyRewardData currencyData = Main.GameManager.m_EconomyData.GetRandomLootBagCurrencyReward(m_LootBagRarity);
                        // The amount is drawn from the rarity's configured range and passed
                        // through RoundDownToNearest with m_RoundTo; coins also go through
                        // ModifyCoinsAmount below.
                        m_CurrencyAmount = cGlobalData.RoundDownToNearest(currencyData.m_RewardAmount.Random(), currencyData.m_RoundTo);
                        m_CurrencyType = currencyData.m_CurrencyType;

                        if (m_CurrencyType == eCurrencyType.COINS)
                        {
                            m_CurrencyAmount = cGlobalData.ModifyCoinsAmount(m_CurrencyAmount);
                        }

                        // Item fields are reset so ITEM-only code never sees a character from an
                        // earlier bag.
                        m_CharacterRarity = eCharacterRarity.NOT_SET;
                        m_CharacterEnvironment = eEnvironment.NOT_SET;
                        m_CharacterIndex = -1;
                        m_CharacterItem = -1;
                        m_DuplicateItem = false;
                    }
                    break;

                case eLootBagReward.ITEM:
                    {
                        // Whether a repeat may be drawn depends on the bag type; m_DuplicateItem
                        // is then taken from the save data rather than from this flag.
                        bool bAllowDuplicate = Main.GameManager.m_EconomyData.ShouldAllowDuplicate(m_LootBagType);
                        cEconomyData.cItemRewardData itemData = Main.GameManager.m_EconomyData.GetRandomLootBagItemReward(m_LootBagRarity);
                        cCharacterData.sLootData lootData = Main.CharacterManager.GetRandomCharacterItemForEnvironment(m_Environment, itemData.m_CharacterRarity, bAllowDuplicate);

                        m_CharacterRarity = itemData.m_CharacterRarity;
                        m_CharacterEnvironment = m_Environment;
                        m_CharacterIndex = lootData.m_CharacterIndex;
                        m_CharacterItem = lootData.m_CharacterItem;
                        m_DuplicateItem = Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_CharacterIndex, m_CharacterItem);
                        m_CurrencyType = eCurrencyType.NOT_SET;
                        m_CurrencyAmount = 0;
                    }
                    break;
            }
        }

        m_VideoWatched = false;
        m_ClueGiven = false;
        if (m_CanGiveClue)
        {
            // Any one of these forces the clue: fewer clues found than m_NumForceClues, no loot
            // bag reward received yet, or no free gift received yet.
            bool bFTUEIncomplete = Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.CLUES_FOUND) < Main.GameManager.m_FTUEData.m_NumForceClues || Main.SaveDataPlayer.GetLootBagRewardsReceived() == 0 || Main.SaveDataPlayer.GetFreeGiftsReceived() == 0;
            if (!bFTUEIncomplete)
            {
                // Integer Random.Range excludes its upper bound, so the roll is 0 to 99; a chance
                // of 30 succeeds on 30 of the 100 values and a chance of 0 never does.
                if (UnityEngine.Random.Range(0,100) < lootBagData.m_AdditionalClueChance)
                {
                    cEnvironmentData lastUnlockedEnv = Main.EnvironmentManager.GetLastUnlockedEnvironment();
                    // The extra clue also needs the bag to come from the latest unlocked
                    // environment or from no environment, unless the economy setting ignores
                    // environments.
                    if (m_Environment == lastUnlockedEnv.m_EnvironmentType || m_Environment == eEnvironment.NOT_SET || Main.GameManager.m_EconomyData.m_CluesIgnoreEnvironment)
                    {
                        m_ClueGiven = true;
                        GiveClue();
                    }
                }
            }
            else
            {
                m_ClueGiven = true;
                GiveClue();
            }
        }

        // Starting from INVALID makes RefreshUI build the bag view at once, with no out animation.
        m_PreviousState = eState.INVALID;
        m_State = eState.LOOT_BAG;
        GiveReward();
        HideUI();
        RefreshUI();
    }

    /// <summary>
    /// Advances one step per tap. Taps during a running transition and taps while nothing is shown
    /// are ignored. From the bag it goes to CLUE when a clue was given, otherwise straight to the
    /// reward. From CLUE it goes to the reward, and from the reward panel it accepts the reward and
    /// starts the close.
    /// </summary>
    public void Continue()
    {
        if (m_PreviousState != eState.INVALID && m_fTransitionTimer > 0.0f)
        {
            return;
        }


        if (m_State == eState.INVALID)
        {
            return;
        }

        if (m_State == eState.LOOT_BAG)
        {
            if (!m_ClueGiven)
            {
                Main.AudioManager.TryPlaySound(cAudioManager.eSound.LOOTBAG_OPEN, bForcePlay: true);
                switch (m_LootBagReward)
                {
                    case eLootBagReward.CURRENCY:
                        m_State = eState.CURRENCY;
                        Main.AudioManager.TryPlaySound(cAudioManager.eSound.COINS_FOUND, 0.7f, true);
                        break;

                    case eLootBagReward.ITEM:
                        m_State = eState.ITEM;
                        if (m_DuplicateItem)
                        {
                            Main.AudioManager.TryPlaySound(cAudioManager.eSound.DUPLICATE_ITEM, 0.7f, true);
                        }
                        else
                        {
                            Main.AudioManager.TryPlaySound(cAudioManager.eSound.STOLEN_ITEM_FOUND, 0.7f, true);
                        }
                        break;
                }
            }
            else
            {
                m_State = eState.CLUE;
            }
            RefreshUI();
        }
        else if (m_State == eState.CLUE)
        {
            switch (m_LootBagReward)
            {
                case eLootBagReward.CURRENCY:
                    m_State = eState.CURRENCY;
                    Main.AudioManager.TryPlaySound(cAudioManager.eSound.COINS_FOUND, bForcePlay: true);
                    break;

                case eLootBagReward.ITEM:
                    m_State = eState.ITEM;
                    if (m_DuplicateItem)
                    {
                        Main.AudioManager.TryPlaySound(cAudioManager.eSound.DUPLICATE_ITEM, bForcePlay: true);
                    }
                    else
                    {
                        Main.AudioManager.TryPlaySound(cAudioManager.eSound.STOLEN_ITEM_FOUND, bForcePlay: true);
                    }
                    break;
            }
            RefreshUI();
        }
        else
        {
            // Only the reward states reach this branch, since INVALID returned above and LOOT_BAG
            // and CLUE are handled earlier.
            AcceptReward();

            // INVALID makes RefreshUI play the reward panel's out clip; when the timer ends,
            // SwitchUI's default case closes the popup.
            m_State = eState.INVALID;
            RefreshUI();
            
            // Added after RefreshUI because RefreshUI assigns the timer rather than adding to it.
            // Example: a 0.4 s out clip with 0.6 s extra closes after 1.0 s.
            m_fTransitionTimer += m_ExtraTransitionTimeOnExit;
        }
    }

    /// <summary>
    /// Requests the ad type matching the panel on screen; in any other state no request is made.
    /// VideoWatched applies the result.
    /// </summary>
    public void WatchVideo()
    {
        if (m_State == eState.ITEM)
        {
            Main.VideoAdsManager.AttemptToWatchVideo(cVideoAdsManager.eAdType.LOOT_OPEN, cGameManager.eState.NONE, cPage.ePage.NOT_SET);
        }
        else if (m_State == eState.CURRENCY)
        {
            Main.VideoAdsManager.AttemptToWatchVideo(cVideoAdsManager.eAdType.LOOT_OPEN_COINS, cGameManager.eState.NONE, cPage.ePage.NOT_SET);
        }
    }

    /// <summary>
    /// Applies a completed ad. For an item, it rerolls within the same environment and rarity,
    /// passing the current character and slot, and grants the new item unless it is a duplicate.
    /// For currency, it closes as a tap would and then pays the amount a second time.
    /// </summary>
    public void VideoWatched()
    {
        switch (m_LootBagReward)
        {
            case eLootBagReward.ITEM:
                bool bAllowDuplicate = Main.GameManager.m_EconomyData.ShouldAllowDuplicate(m_LootBagType);
                // The stat is raised before it is read, so a value of 1 means this is the first
                // such video, and that reroll refuses duplicates.
                Main.SaveDataStats.IncreaseSaveStat(cSaveDataComponent_Stats.eStats.VIDEO_LOOT_DUPLICATE);
                if (Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.VIDEO_LOOT_DUPLICATE, cSaveDataComponent_Stats.eStatType.SAVE_STAT) == 1)
                {
                    bAllowDuplicate = false;
                }
                cCharacterData.sLootData lootData = Main.CharacterManager.GetRandomCharacterItemForEnvironment(m_CharacterEnvironment, m_CharacterRarity, m_CharacterIndex, m_CharacterItem, bAllowDuplicate);
                m_CharacterIndex = lootData.m_CharacterIndex;
                m_CharacterItem = lootData.m_CharacterItem;
                m_DuplicateItem = Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_CharacterIndex, m_CharacterItem);
                // GiveLootItem reads the m_DuplicateItem just recomputed, so a second duplicate
                // grants nothing here; AcceptReward later pays duplicate currency instead.
                GiveLootItem(m_CharacterIndex, m_CharacterItem);
                // Setting ITEM again leaves m_PreviousState equal to m_State, so the RefreshUI
                // below rebuilds the item view at once, replacing the character model and flying
                // the new item's pickup.
                m_State = eState.ITEM;
                break;

            case eLootBagReward.CURRENCY:
                Main.SaveDataStats.IncreaseSaveStat(cSaveDataComponent_Stats.eStats.VIDEO_LOOT_COINS_DOUBLED);
                // Continue runs AcceptReward, which flies the pickup for the amount GiveReward
                // already deposited, and starts the close.
                Continue();
                // The second deposit and pickup use the undoubled amount, and only afterwards is
                // the field doubled. Example: 50 coins deposits 50 at setup and 50 here, sets the
                // text to +100 and logs 50 as the doubling.
                GiveCurrency(m_CurrencyType, m_CurrencyAmount, "LootBagVideo");
                SpawnCurrencyPickup(m_CurrencyType, m_CurrencyAmount);
                m_CurrencyAmount *= 2;
                m_CoinsText.SetText(string.Format("+{0}", m_CurrencyAmount));

                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", m_CurrencyAmount / 2, "DoubleCoin", "LootBag");
                break;
        }

        m_VideoWatched = true;
        // The currency case's Continue has already refreshed into the close; another refresh would
        // restart the out-clip and drop the extra exit time.
        if (m_State != eState.INVALID)
        {
            RefreshUI();
        }
    }

    public eLootBagReward GetRewardType()
    {
        return m_LootBagReward;
    }

    /// <summary>
    /// Maps the bag type to the analytics item type; bag types not listed report Unknown.
    /// </summary>
    private string AnalyticsTypeFromBagType()
    {
        switch(m_LootBagType)
        {
            case eLootBagType.ARREST_CARD:      return "FreeGift";
            case eLootBagType.BLIND_BAG:        return "LootBag";
            case eLootBagType.FIND_THE_ROBBER:  return "LootBag";
        }

        return "Unknown";
    }

    /// <summary>
    /// Runs when the reward panel is dismissed. Coins were already deposited by GiveReward, so
    /// currency only flies its pickup here. A duplicate item is paid in duplicate currency at this
    /// point. A new item gets nothing more here.
    /// </summary>
    public void AcceptReward()
    {
        switch (m_LootBagReward)
        {
            case eLootBagReward.ITEM:

                if (m_DuplicateItem)
                {
                    GiveCurrency(Main.GameManager.m_EconomyData.m_DuplicateCurrencyType, Main.GameManager.m_EconomyData.m_DuplicateCurrencyAmount, "DuplicateLootItem");
                    SpawnCurrencyPickup(Main.GameManager.m_EconomyData.m_DuplicateCurrencyType, Main.GameManager.m_EconomyData.m_DuplicateCurrencyAmount);

                    GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", Main.GameManager.m_EconomyData.m_DuplicateCurrencyAmount, AnalyticsTypeFromBagType(), "DuplicateLootItem");
                }
                break;

            case eLootBagReward.CURRENCY:

                SpawnCurrencyPickup(m_CurrencyType, m_CurrencyAmount);
                break;
        }

        // Considered only for find-the-robber bags outside tutorials and outside the loot bag
        // tutorial's session; ShowLocalNotificationRequestPopup is last in the chain, so it is
        // evaluated only when every other condition holds.
        if(m_LootBagType == eLootBagType.FIND_THE_ROBBER &&
            !Main.FTUEManager.IsFTUEActive() &&
            !Main.GameManager.WillStartDynamicTutorial() &&
            Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.LOOT_BAGS) &&
            !Main.SaveDataPlayer.IsSameSessionAsLootBagTutorial() &&
            Main.UserNotificationManager.ShowLocalNotificationRequestPopup())
        {
            // Queued: this popup is still the one shown, and a request that is not queued is dropped.
            Main.PopupManager.TryShowPopup(cPopupManager.ePopup.ALLOW_NOTIFICATIONS_SCREEN, true);
        }
    }

    /// <summary>
    /// Deposits coins or unlocks a new item as soon as the bag is set up, before the player sees
    /// it, then marks the save dirty. A duplicate item unlocks nothing here.
    /// </summary>
    public void GiveReward()
    {
        switch(m_LootBagReward)
        {
            case eLootBagReward.CURRENCY:
                GiveCurrency(m_CurrencyType, m_CurrencyAmount, "LootBag");

                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", m_CurrencyAmount, AnalyticsTypeFromBagType(), "Coins");
                break;

            case eLootBagReward.ITEM:
                GiveLootItem(m_CharacterIndex, m_CharacterItem);
                break;
        }

        Main.TimeManager.MarkSaveDirty();
    }

    /// <summary>
    /// Only coins are handled; other types do nothing. The pending pickup amount added here is
    /// removed by SpawnCurrencyPickup when the flying pickup spawns, so the two are used in pairs
    /// with the same amount.
    /// </summary>
    private void GiveCurrency(eCurrencyType type, int nAmount, string why)
    {
        switch (type)
        {
            case eCurrencyType.COINS:

                Main.PickupManager.AddPickupAmount(cPickupManager.ePickupType.COINS, nAmount);
                Main.Coins.DepositReward(nAmount, why);
                break;
        }
    }

    /// <summary>
    /// Spawns the coin pickup flying to the coins display and takes its amount back off the pending
    /// pickup total; non-coin types do nothing.
    /// </summary>
    private void SpawnCurrencyPickup(eCurrencyType type, int nAmount)
    {
        switch (type)
        {
            case eCurrencyType.COINS:

                Main.PickupManager.RemovePickupAmount(cPickupManager.ePickupType.COINS, nAmount);
                Main.PickupManager.SpawnUIPickup(cPickupManager.ePickupType.COINS, cPickupManager.ePickupDestination.COINS, cPickupManager.ePickupSource.LOOT_BAG_CURRENCY, nAmount);
                break;
        }
    }

    /// <summary>
    /// For a new item, records its slot in m_WinSlot, unlocks it in the save data and adds one
    /// pending loot item pickup that SpawnItemPickup later removes. A duplicate does nothing.
    /// </summary>
    private void GiveLootItem(int nCharacter, int nSlot)
    {
        if (!m_DuplicateItem)
        {
            m_WinSlot = nSlot; // SAVE WIN SLOT
            
            Main.PickupManager.AddPickupAmount(cPickupManager.ePickupType.LOOT_ITEM, 1);
            Main.SaveDataPlayer.SetCharacterLootItemUnlocked(nCharacter, nSlot, true);
            Main.CharacterManager.CharacterItemUnlocked(nCharacter);

            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "FreeItem", 1.0f, AnalyticsTypeFromBagType(), Main.CharacterManager.GetCharacterItemName(nCharacter, nSlot));
        }
    }

    private void SpawnItemPickup(int nCharacter, int nSlot)
    {
        if (!m_DuplicateItem)
        {
            // The destination is offset from LOOT_ITEM_0 by the slot, so slot 2 flies to
            // LOOT_ITEM_0 + 2; this relies on the slot destinations being consecutive enum values.
            cPickupManager.ePickupDestination destination = cPickupManager.ePickupDestination.LOOT_ITEM_0 + nSlot;
            Main.PickupManager.RemovePickupAmount(cPickupManager.ePickupType.LOOT_ITEM, 1);
            Main.PickupManager.SpawnUIPickup(cPickupManager.ePickupType.LOOT_ITEM, destination, cPickupManager.ePickupSource.LOOT_BAG_ITEM, 1);
        }
    }

    /// <summary>
    /// Reports every clue to analytics, and during the tutorial with fewer than 3 clues also logs
    /// the tutorial clue with the completed run count.
    /// </summary>
    private void GiveClue()
    {
        Main.AnalyticsManager.LogClueGiven();
        if (Main.FTUEManager.IsFTUEActive() && Main.SaveDataPlayer.GetClues() < 3)
        {
            Main.AnalyticsManager.LogFTUEClue(Main.SaveDataPlayer.GetClues(), Main.SaveDataStats.GetNumberOfCompletedRuns());
        }

        // Clues stop counting at the number needed for the identity parade; extra clues still log
        // analytics but add nothing, and fly no pickup.
        m_ClueCounted = Main.SaveDataPlayer.GetClues() < Main.GameManager.m_EconomyData.m_CluesNeededForIdentityParade;
        if ( m_ClueCounted )
        {
            Main.PickupManager.AddPickupAmount(cPickupManager.ePickupType.CLUES, 1);
            Main.SaveDataPlayer.IncrementClues();
        }

        Main.TimeManager.MarkSaveDirty();
    }

    /// <summary>
    /// Called from RefreshUI as the clue panel leaves; it takes back the pending amount GiveClue
    /// added.
    /// </summary>
    private void SpawnCluePickup()
    {
        if (m_ClueCounted)
        {
            Main.PickupManager.RemovePickupAmount(cPickupManager.ePickupType.CLUES, 1);
            Main.PickupManager.SpawnUIPickup(cPickupManager.ePickupType.CLUES, cPickupManager.ePickupDestination.CLUES, cPickupManager.ePickupSource.LOOT_BAG_CLUE, 1);
        }
    }
    
    /// <summary>
    /// Draws the collection progress for the reward's character. Every slot's locked icon gets the
    /// item sprite, owned slots show the unlocked icon, and the count feeds the progress text.
    /// Needs a valid m_CharacterIndex.
    /// </summary>
    public void ProcessProgressLootItems(){
        //chek slots for items
        cCharacterData objCharacter = Main.CharacterManager.m_Characters[m_CharacterIndex];
        
        int nItemsOwned = 0;
        
        for (int nIndex = 0; nIndex < cGlobalData.NUM_LOOT_ITEMS; ++nIndex){
            Sprite itemSprite = objCharacter.m_CharacterLootItems[nIndex].m_Icon;
            bool bComplete = Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_CharacterIndex, nIndex);
            
            // While any loot item pickup is pending, the reward's own slot is drawn as not owned
            // and left out of the count, even though the save data already unlocks it. Example:
            // with 4 slots, 2 old items and the new one, the text reads 2/4 while the pickup is
            // pending.
            if (Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.LOOT_ITEM) > 0 && this.m_CharacterItem == nIndex)
            {
                bComplete = false;
            }
            
            if (bComplete){
                m_StolenItemIconsUnlocked[nIndex].gameObject.SetActive(true);
                m_StolenItemIconsUnlocked[nIndex].sprite = itemSprite;
                
                
                // Only the slot won by this bag gets the unlock effect; m_WinSlot is -1 for
                // duplicates, so no slot gets it then.
                m_StolenItemUnlockEffect[nIndex].SetActive (nIndex == m_WinSlot);
                m_StolenItemFinalEffect[nIndex].SetActive(false);
                
                
                nItemsOwned ++;
            }
            else {
                m_StolenItemIconsUnlocked[nIndex].gameObject.SetActive(false);
                
                m_StolenItemUnlockEffect[nIndex].SetActive (false);
                m_StolenItemFinalEffect[nIndex].SetActive(false);
            }
            
            m_StolenItemIconsLocked[nIndex].sprite = itemSprite;
        }
        
        // When every slot is owned and this bag won one of them, the final effect plays on that
        // slot.
        if (nItemsOwned == cGlobalData.NUM_LOOT_ITEMS){
            //last EFFECT
            if (m_WinSlot != -1) {
                
                m_StolenItemFinalEffect[m_WinSlot].SetActive(true);
            }
        }

        // Show Final PFX if this is the last item added
        bool showLastHitPFX = nItemsOwned >= cGlobalData.NUM_LOOT_ITEMS;
        this.m_LastItemPFX.SetActive(showLastHitPFX);

        //updates progress text
        m_StolenItemAmountText.SetText("{0}/{1}", nItemsOwned, cGlobalData.NUM_LOOT_ITEMS);
    }


    #endregion Loot Bag

    #region UI

    /// <summary>
    /// With no state change it rebuilds the current view at once. Otherwise it plays the out
    /// animation of the state on screen and sets the timer to its length, and Update calls SwitchUI
    /// when that time has passed.
    /// </summary>
    private void RefreshUI()
    {
        if (m_PreviousState == m_State)
        {
            SwitchUI();
            return;
        }

        switch(m_PreviousState)
        {
            case eState.LOOT_BAG:
                m_LootBagAnimator.SetTrigger(m_LootBagOpenStringHash);
                // The bag waits for both clips: an open clip of 0.5 s and a remove clip of 0.3 s
                // give 0.8 s before the next panel.
                m_fTransitionTimer = m_LootBagOpenClip.length + m_LootBagRemoveClip.length;
                break;

            case eState.ITEM:
                m_StolenItemRootAnimation.clip = m_StolenItemOutClip;
                m_StolenItemRootAnimation.Play();
                m_StolenItemRootAnimation.enabled = false;
                m_StolenItemRootAnimation.enabled = true;
                m_fTransitionTimer = m_StolenItemOutClip.length;
                break;

            case eState.CURRENCY:
                m_CoinsRootAnimation.clip = m_CoinsOutClip;
                m_CoinsRootAnimation.Play();
                m_CoinsRootAnimation.enabled = false;
                m_CoinsRootAnimation.enabled = true;
                m_fTransitionTimer = m_CoinsOutClip.length;
                break;

            case eState.CLUE:
                m_ClueRootAnimation.clip = m_ClueOutClip;
                m_ClueRootAnimation.Play();
                m_ClueRootAnimation.enabled = false;
                m_ClueRootAnimation.enabled = true;
                m_fTransitionTimer = m_ClueOutClip.length;
                // The clue pickup spawns as the clue panel leaves, if GiveClue counted it.
                SpawnCluePickup();
                break;

            default:
                // Nothing is on screen yet, so the new view is built immediately.
                SwitchUI();
                break;
        }
    }

    /// <summary>
    /// Switches panels on and off for m_State, then records it as the state on screen. INVALID here
    /// means closing: it does the environments tutorial bookkeeping, hides the popup, queues the
    /// identity parade check and logs tutorial completion.
    /// </summary>
    private void SwitchUI()
    {
        switch (m_State)
        {
            case eState.LOOT_BAG:
                
                m_LootBagRootObject.SetActive(true);
                m_StolenItemRootObject.SetActive(false);
                m_StolenItemProgressPanel.SetActive(false);
                m_StolenItemVideoPanel.SetActive(false);
                m_CoinsRootObject.SetActive(false);
                m_CoinsVideoPanel.SetActive(false);
                m_ClueRootObject.SetActive(false);
                m_CluePanel.SetActive(false);
                m_TapToContinuePanel.SetActive(true);
                m_TapToContinueAnimation.Play();
                m_TapToContinueAnimation.enabled = false;
                m_TapToContinueAnimation.enabled = true;
                m_CoinsText.gameObject.SetActive(false);
                m_TitleText.gameObject.SetActive(true);

                int nNumLootBags = m_LootBags.Length;
                for (int nIndex = 0; nIndex < nNumLootBags; ++nIndex)
                {
                    m_LootBags[nIndex].SetActive(false);
                }

                if (!m_ForceGiftBox)
                {
                    switch (m_LootBagRarity)
                    {
                        case eLootBagRarity.COMMON:
                            m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.CommonLootBag);
                            break;

                        case eLootBagRarity.RARE:
                            m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.RareLootBag);
                            break;

                        case eLootBagRarity.EPIC:
                            m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.EpicLootBag);
                            break;

                        case eLootBagRarity.FREE:
                            m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.FreeGift);
                            break;
                    }

                    // A rarity outside the array shows no bag rather than indexing out of bounds.
                    if (m_LootBagRarity >= 0 && m_LootBagRarity < (eLootBagRarity)nNumLootBags)
                    {
                        m_LootBags[(int)m_LootBagRarity].SetActive(true);
                    }
                }
                else
                {
                    m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.FreeGift);
                    // The gift box art is the FREE rarity's entry of m_LootBags.
                    m_LootBags[(int)eLootBagRarity.FREE].SetActive(true);
                }

                // The free bag and bags without an environment show no subtitle; others show the
                // localised environment name.
                if (m_LootBagRarity != eLootBagRarity.FREE && m_Environment != eEnvironment.NOT_SET)
                {
                    cEnvironmentData environmentData = Main.EnvironmentManager.GetEnvironmentData(m_Environment);
                    m_SubtitleText.gameObject.SetActive(true);
                    m_SubtitleText.SetText(ScriptLocalization.Get(environmentData.m_EnvironmentName));
                }
                else
                {
                    m_SubtitleText.gameObject.SetActive(false);
                }

                m_TapToContinueText.SetText(ScriptLocalization.UI_LootBagResults.Open);
                m_LootBagAnimator.Play(m_LootBagAppearStringHash);
                break;

            case eState.ITEM:

                m_StolenItemRootObject.SetActive(true);
                // A duplicate hides the progress and offers the video until it is watched;
                // tap-to-continue appears only after the video.
                if (m_DuplicateItem)
                {
                    m_StolenItemProgressPanel.SetActive(false);
                    m_StolenItemVideoPanel.SetActive(!m_VideoWatched);
                    m_TapToContinuePanel.SetActive(m_VideoWatched);
                }
                else
                {
                    m_StolenItemProgressPanel.SetActive(true);
                    m_StolenItemVideoPanel.SetActive(false);
                    m_TapToContinuePanel.SetActive(true);
                }
                m_CoinsRootObject.SetActive(false);
                m_CoinsVideoPanel.SetActive(false);
                m_CluePanel.SetActive(false);
                m_CoinsText.gameObject.SetActive(false);
                m_TitleText.gameObject.SetActive(true);
                m_SubtitleText.gameObject.SetActive(false);

                if (m_DuplicateItem)
                {
                    iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Failure);
                    eCurrencyType duplicateCurrencyType = Main.GameManager.m_EconomyData.m_DuplicateCurrencyType;
                    int nCurrencyAmount = Main.GameManager.m_EconomyData.m_DuplicateCurrencyAmount;
                    // The payout is shown in the title only when a duplicate currency and a
                    // positive amount are configured; otherwise the plain duplicate text is used.
                    if (duplicateCurrencyType != eCurrencyType.NOT_SET && nCurrencyAmount > 0)
                    {
                        switch (duplicateCurrencyType)
                        {
                            case eCurrencyType.COINS:
                                m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.DuplicateItemCurrency, nCurrencyAmount);
                                break;
                        }
                    }
                    else
                    {
                        m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.DuplicateItem);
                    }
                }
                else
                {
                    m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.NewItem);
                }

                // A model from an earlier ITEM build, such as one from before a video reroll, is
                // destroyed before the new one is created.
                if (m_CharacterObject != null)
                {
                    Destroy(m_CharacterObject);
                }

                cCharacterData characterData = Main.CharacterManager.m_Characters[m_CharacterIndex];
                m_CharacterObject = Instantiate(characterData.m_CharacterPrefab, m_CharacterHolder);
                cGlobalData.SetLayerRecursively(m_CharacterObject.transform, m_CharacterHolder.gameObject.layer);
                m_CharacterAnimator = m_CharacterObject.GetComponentInChildren<Animation>(true);
                m_CharacterAnimator.Play("character_idle");
                cCharacter character = m_CharacterObject.GetComponentInChildren<cCharacter>(true);
                character.Init();
                character.DisableLighting();

                // After the first three effects are switched off, the character's rarity value
                // picks the one to show, so it must be a valid index.
                for (int nIndex = 0; nIndex < 3; ++nIndex)
                {
                    m_StolenItemRarityEffects[nIndex].SetActive(false);
                }

                m_StolenItemRarityEffects[(int)characterData.m_Rarity].SetActive(true);
                m_StolenItemIcon.sprite = characterData.m_CharacterLootItems[m_CharacterItem].m_Icon;
                // Progress is drawn before SpawnItemPickup below, while the new item's pickup is
                // still pending.
                ProcessProgressLootItems();
                m_StolenItemCharacterText.SetText(characterData.GetCharacterName());

                // The prompt text and pulse are refreshed only when the tap panel was switched on
                // above.
                if (m_TapToContinuePanel.activeSelf)
                {
                    m_TapToContinueText.SetText(ScriptLocalization.UI_LootBagResults.Continue);
                    m_TapToContinueAnimation.Play();
                    m_TapToContinueAnimation.enabled = false;
                    m_TapToContinueAnimation.enabled = true;
                }

                m_StolenItemRootAnimation.clip = m_StolenItemInClip;
                m_StolenItemRootAnimation.Play();
                m_StolenItemRootAnimation.enabled = false;
                m_StolenItemRootAnimation.enabled = true;


                
                // The item pickup flies each time this view is built for a new item; duplicates
                // spawn none.
                SpawnItemPickup(m_CharacterIndex, m_CharacterItem);
                break;

            case eState.CURRENCY:
                m_StolenItemRootObject.SetActive(false);
                m_StolenItemProgressPanel.SetActive(false);
                m_StolenItemVideoPanel.SetActive(false);
                m_CoinsRootObject.SetActive(true);
                // Coins offer the doubling video until it is watched, hiding tap-to-continue
                // meanwhile.
                m_CoinsVideoPanel.SetActive(!m_VideoWatched);
                m_CluePanel.SetActive(false);
                m_TapToContinuePanel.SetActive(m_VideoWatched);
                m_CoinsText.gameObject.SetActive(true);
                m_TitleText.gameObject.SetActive(false);
                m_SubtitleText.gameObject.SetActive(false);

                switch (m_CurrencyType)
                {
                    case eCurrencyType.COINS:
                        m_CoinsText.SetText("+{0}", m_CurrencyAmount);
                        break;
                }

                if (m_TapToContinuePanel.activeSelf)
                {
                    m_TapToContinueText.SetText(ScriptLocalization.UI_LootBagResults.Continue);
                    m_TapToContinueAnimation.Play();
                    m_TapToContinueAnimation.enabled = false;
                    m_TapToContinueAnimation.enabled = true;
                }

                m_CoinsRootAnimation.clip = m_CoinsInClip;
                m_CoinsRootAnimation.Play();
                m_CoinsRootAnimation.enabled = false;
                m_CoinsRootAnimation.enabled = true;
                break;

            case eState.CLUE:
                m_StolenItemRootObject.SetActive(false);
                m_StolenItemProgressPanel.SetActive(false);
                m_StolenItemVideoPanel.SetActive(false);
                m_CoinsRootObject.SetActive(false);
                m_CoinsVideoPanel.SetActive(false);
                m_ClueRootObject.SetActive(true);
                m_CluePanel.SetActive(true);
                Main.AudioManager.TryPlaySound(cAudioManager.eSound.CLUE_FOUND);

                m_TapToContinuePanel.SetActive(true);
                m_TapToContinueAnimation.Play();
                m_TapToContinueAnimation.enabled = false;
                m_TapToContinueAnimation.enabled = true;
                m_CoinsText.gameObject.SetActive(false);
                m_TitleText.gameObject.SetActive(true);
                m_SubtitleText.gameObject.SetActive(false);

                m_TitleText.SetText(ScriptLocalization.UI_LootBagResults.Clue);
                m_TapToContinueText.SetText(ScriptLocalization.UI_LootBagResults.Continue);
                // GiveClue has already run, so the count includes this clue; counts other than 1
                // to 3 leave the previous description text.
                switch(Main.SaveDataPlayer.GetClues())
                {
                    case 1: m_ClueText.SetText(ScriptLocalization.UI_LootBagResults.ClueDescription1); break;
                    case 2: m_ClueText.SetText(ScriptLocalization.UI_LootBagResults.ClueDescription2); break;
                    case 3: m_ClueText.SetText(ScriptLocalization.UI_LootBagResults.ClueDescription3); break;
                }

                m_ClueRootAnimation.clip = m_ClueInClip;
                m_ClueRootAnimation.Play();
                m_ClueRootAnimation.enabled = false;
                m_ClueRootAnimation.enabled = true;
                break;

            default:

                // On close, a bag from the latest unlocked environment resets the environments
                // tutorial attempts, while a bag from an older environment tries to start that
                // tutorial.
                if (m_Environment != eEnvironment.NOT_SET && m_CanGiveClue)
                {
                    cEnvironmentData latestEnvData = Main.EnvironmentManager.GetLastUnlockedEnvironment();
                    if (m_Environment == latestEnvData.m_EnvironmentType)
                    {
                        Main.SaveDataPlayer.ResetFTUEAttempts(cFTUEManager.eFTUEType.ENVIRONMENTS);
                    }
                    else
                    {
                        Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.ENVIRONMENTS);
                    }
                }

                Main.PopupManager.HidePopup(cPopupManager.ePopup.LOOT_BAG_RESULTS);
                Main.GameManager.QueueCheckIdentityParadeTrigger();
                if (m_FTUEReward)
                {
                    if (m_LootBagType == eLootBagType.ARREST_CARD)
                    {
                        Main.AnalyticsManager.LogFTUE("FTUE:OpenFreeGift:Complete");
                    }
                    else if (m_LootBagType == eLootBagType.FIND_THE_ROBBER)
                    {
                        Main.AnalyticsManager.LogFTUE("FTUE:OpenLootBag:Complete");
                    }
                }
                break;
        }

        // Recording the shown state lets the next RefreshUI pick the right out animation; after
        // the close it is INVALID, which stops Update and makes Continue ignore taps.
        m_PreviousState = m_State;
    }

    /// <summary>
    /// Switches off the panels before the bag view is built; SwitchUI turns the needed ones back
    /// on.
    /// </summary>
    private void HideUI()
    {
        m_LootBagRootObject.SetActive(false);
        m_StolenItemRootObject.SetActive(false);
        m_StolenItemProgressPanel.SetActive(false);
        m_StolenItemVideoPanel.SetActive(false);
        m_CoinsRootObject.SetActive(false);
        m_CoinsVideoPanel.SetActive(false);
        m_ClueRootObject.SetActive(false);
        m_CluePanel.SetActive(false);
        m_TapToContinuePanel.SetActive(false);
        m_CoinsText.gameObject.SetActive(false);
        m_TitleText.gameObject.SetActive(false);
    }


    /// <summary>
    /// Returns true and fills in an ITEM reward for tutorial bags: the first free gift, and the
    /// first set of find-the-robber bags in ENVIRONMENT_1 for each rarity. Returns false otherwise.
    /// </summary>
    private bool ProcessFTUERewards()
    {
        switch (m_LootBagType)
        {
            case eLootBagType.FIND_THE_ROBBER:
                if (m_Environment == eEnvironment.ENVIRONMENT_1)
                {
                    // Tutorial bags are the first GetTotalInitialLootBags bags of this rarity;
                    // with 3 initial bags and 1 received, this bag is still a tutorial bag.
                    int nTotalBags = Main.GameManager.m_FTUEData.GetTotalInitialLootBags(m_LootBagRarity);
                    int nNumBagsRecevied = Main.SaveDataPlayer.GetLootBagRarityRewardsReceived(m_LootBagRarity);
                    if (nNumBagsRecevied < nTotalBags)
                    {
                        // The first tutorial bag of a rarity picks a character and saves it, so
                        // later tutorial bags of that rarity keep filling the same character's
                        // slots.
                        int nPlayerCharacterIndex = Main.SaveDataPlayer.GetLootBagCharacter(m_LootBagRarity);
                        if (nPlayerCharacterIndex == -1)
                        {
                            cEconomyData.cItemRewardData itemData = Main.GameManager.m_EconomyData.GetRandomLootBagItemReward(m_LootBagRarity);
                            cCharacterData.sLootData lootData = Main.CharacterManager.GetRandomCharacterItemForEnvironment(m_Environment, itemData.m_CharacterRarity);
                            nPlayerCharacterIndex = lootData.m_CharacterIndex;

                            Main.SaveDataPlayer.SetLootBagCharacter(m_LootBagRarity, nPlayerCharacterIndex);
                            Main.TimeManager.MarkSaveDirty();
                        }

                        cCharacterData characterData = Main.CharacterManager.m_Characters[nPlayerCharacterIndex];
                        m_LootBagReward = eLootBagReward.ITEM;
                        m_CharacterIndex = nPlayerCharacterIndex;
                        // The slot is drawn from slots the player does not own yet, so tutorial
                        // bags give new items while any remain.
                        m_CharacterItem = FindRandomAvailableLootSlotForCharacter(nPlayerCharacterIndex);
                        m_CharacterRarity = characterData.m_Rarity;
                        m_CharacterEnvironment = m_Environment;
                        m_DuplicateItem = Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_CharacterIndex, m_CharacterItem);
                        return true;
                    }
                }

                break;

            case eLootBagType.ARREST_CARD:
                // The first free gift always gives a rare item from the bag's environment.
                if (Main.SaveDataPlayer.GetFreeGiftsReceived() == 0)
                {
                    cCharacterData.sLootData lootData = Main.CharacterManager.GetRandomCharacterItemForEnvironment(m_Environment, eCharacterRarity.RARE);
                    m_LootBagReward = eLootBagReward.ITEM;
                    m_CharacterIndex = lootData.m_CharacterIndex;
                    m_CharacterItem = lootData.m_CharacterItem;
                    m_CharacterRarity = eCharacterRarity.RARE;
                    m_CharacterEnvironment = m_Environment;
                    m_DuplicateItem = Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_CharacterIndex, m_CharacterItem);
                    return true;
                }

                break;
        }
        return false;
    }


    /// <summary>
    /// Draws slot indices from the reset shuffle bag until one is not unlocked for the character.
    /// If the bag reports it has finished first, the last drawn index is returned even if already
    /// owned, and the caller then marks the item a duplicate.
    /// </summary>
    private int FindRandomAvailableLootSlotForCharacter(int nCharacterIndex)
    {
        m_FTUERewards.Reset();
        int nIndex = m_FTUERewards.GetNext();
        while (Main.SaveDataPlayer.IsCharacterLootItemUnlocked(nCharacterIndex, nIndex) && !m_FTUERewards.HasFinished())
        { 
            nIndex = m_FTUERewards.GetNext();
        }
        return nIndex;
    }

    #endregion UI

    #region Enum

    /// <summary>
    /// INVALID is the closed state; the others are shown in the order Continue steps through them:
    /// bag, then clue, then the coin or item reward.
    /// </summary>
    public enum eState
    {
        INVALID = 0,

        LOOT_BAG,
        CLUE,
        CURRENCY,
        ITEM
    }

    #endregion Enum
}

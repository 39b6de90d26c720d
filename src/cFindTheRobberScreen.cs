/*
 * Runs the robber-catching minigame screen. Enabling it counts an attempt, colours the robber,
 * shows the current environment's background and enters PICKING. StartAnimations then shows either
 * the throw button or the FTUE tap button. HitRobber settles a throw: a hit shows the caught
 * robber, awards a loot bag and books the catch, and a miss offers a video. Both outcomes then
 * switch to REWARD. The reward steps set countdown timers, and Update counts these down each frame
 * to reveal tap-to-continue, bags-full, the escape sting and the tap-to-throw animation.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;
using GameAnalyticsSDK;

public class cFindTheRobberScreen : MonoBehaviour, IAwake {
	public enum eState {
		PICKING,
		REWARD,
		FAILED
	}

	[HeaderAttribute (" - Baton Button - ")]
	public GameObject m_BatonThrowButton;
	public Transform m_PickupSource;

	[HeaderAttribute (" - Tap To Continue - ")]
	public GameObject m_TapToContinueObject;
	public Animation m_TapToContinueAnimation;

	[HeaderAttribute (" - Tap To Throw - ")]
	public GameObject m_TapToThrowObject;
	public GameObject m_FTUETapToThrowButton;
	public Animation m_TapToThrowAnimation;

	float m_fFailedThrowTimer = 0f;
	bool m_bFailedThrow = false;

	[HeaderAttribute (" - Coin Reward - ")]
	public RectTransform m_CoinRewardTextHolder;
	public Animation m_CoinRewardAnimation;

	public TextMeshProUGUI m_CoinRewardText;

	[HeaderAttribute (" - Bin Animations - ")]
	public AnimationClip m_RattleAnimClip;
	public AnimationClip m_OpenAnimClip;
	public AnimationClip m_IdleAnimClip;

	[HeaderAttribute (" - Robber Caught Anims - ")]
	public Transform m_RobberHolder;
	/// <summary>
	/// The caught and idle clip arrays are paired by index. GiveReward uses one random index for
	/// both, so this array must be at least as long as m_CaughtAnimClips.
	/// </summary>
	public AnimationClip[] m_CaughtAnimIdleClips;
	public AnimationClip[] m_CaughtAnimClips;

	[HeaderAttribute (" - LootBag - ")]
	public GameObject m_LootBagHolder;
	public Animator m_LootbagPanelAnimator;
	public AnimationClip m_LootbagAnimClip;
	Dictionary<int, GameObject> m_EnvironmentBackgrounds;

	public Transform				m_EnvironmentParent;
	public Animation				m_FlashEffect;

	public GameObject				m_WatchVideoObject;
	[SerializeField]
	float m_fFoundRobberAdditionalTime = 0f;

	/// <summary>
	/// Hashing the trigger names once lets SetTrigger use ints instead of hashing strings on every
	/// call.
	/// </summary>
	int m_LootbagPlaneAnimatorShowTrigger = Animator.StringToHash("show");
	int m_LootbagPlaneAnimatorHideTrigger = Animator.StringToHash("hide");

	GameObject				m_RobberObject = null;
	cCharacter				m_CharacterScript;
	Animation				m_RobberAnimation = null;
	eState					m_State;
	eFindTheRobberRewardType m_RewardType = eFindTheRobberRewardType.NOT_SET;
	bool					m_bVideoWatched;
	int						m_iLastIndexChosen;
	/// <summary>
	/// Set by GiveReward and by the REWARD state. When it runs out, Update shows tap-to-continue,
	/// hides the loot bag panel and plays the flash.
	/// </summary>
	float					m_TapToContinueTimer;
	float					m_TapToThrowTimer;
	float					m_BagsFullTimer;
	/// <summary>
	/// Only a miss sets this, in PlayRobberCaughtCuffsUIAnimation. The sting plays on the first
	/// frame the value drops below zero.
	/// </summary>
	float m_fLostTheRobberStingTimer = 0f;

	[SerializeField]
	Animation m_RobberFoundCuffsAnimation = null;
	const string m_RobberFoundCuffsClip = "RobberFound";
	const string m_RobberNotFoundCuffsClip = "RobberEscaped";
    
	[SpaceAttribute]
	[SerializeField]
	public TextMeshProUGUI m_FailureText;
	
	public Animation	m_BagsFullAnimation;
	public GameObject	m_BagsFullText;
	
	[RangeAttribute (2f, 10f)]
	public float m_fZoomSize = 3f;
	
	public void OnAwake () {
		int iEnvironmentCount = Main.EnvironmentManager.m_iEnvironmentCount;
		// One background per environment, from its data, under the environment parent; OnEnable
		// shows the current environment's.
		m_EnvironmentBackgrounds = new Dictionary<int, GameObject>( iEnvironmentCount );
		for (int i = 0; i < iEnvironmentCount; i++) {
			m_EnvironmentBackgrounds.Add( i, Instantiate( Main.EnvironmentManager.GetEnvironmentData( (eEnvironment)i ).m_FTRBackgroundPrefab, m_EnvironmentParent, false ) );
		}
		
		Main.FindTheRobberScreen = this;
	}

	void Awake () {
		UpdateRobberPrefab ();
	}

	public Transform GetRobberCaught () {
		return m_RobberHolder;
	}

	/// <summary>
	/// Destroying the old instance first keeps a single robber under m_RobberHolder. Its Animation
	/// and cCharacter are then looked up again, including on inactive children.
	/// </summary>
	public void UpdateRobberPrefab () {
		GameObject pRobberPrefab = Main.EnvironmentManager.GetCurrentEnvironmentData().m_RobberPrefab;

		if ( m_RobberObject != null )
			DestroyImmediate (m_RobberObject);

		m_RobberObject = Instantiate (pRobberPrefab, m_RobberHolder, false);
		// The new robber takes the holder's layer so it is rendered by whatever draws that layer.
		cGlobalData.SetLayerRecursively( m_RobberObject.transform, m_RobberHolder.gameObject.layer ); 
		m_RobberAnimation = m_RobberObject.GetComponentInChildren<Animation>( true );
		m_CharacterScript = m_RobberObject.GetComponentInChildren<cCharacter>( true );
	}

	void OnEnable () {
		HideAnimations ();

		Main.SaveDataPlayer.IncreaseFindTheRobberAttempts ();

		// m_CharacterScript comes from UpdateRobberPrefab, which Awake runs, so this relies on
		// Awake having run before the first enable.
		m_CharacterScript.SetHairColour( Main.Robber.GetCurrentHairColour () );
		m_CharacterScript.SetSkinColour( Main.Robber.GetCurrentSkinColour () );
		
		eEnvironment iEnvironment = Main.SaveDataPlayer.GetCurrentEnvironment ();
    	
		int iEnvironmentCount = Main.EnvironmentManager.m_iEnvironmentCount;
		for (int i = 0; i < iEnvironmentCount; i++) {
			bool bActivate = iEnvironment == (eEnvironment)i;
			
			// ContainsKey skips any environment index that OnAwake did not create a background
			// for.
			if ( m_EnvironmentBackgrounds.ContainsKey( i ) && m_EnvironmentBackgrounds[ i ].activeSelf != bActivate ) {
				m_EnvironmentBackgrounds[ i ].SetActive( bActivate );
			}
		}

		m_FlashEffect.gameObject.SetActive ( false );

		SetState (eState.PICKING);

		m_bVideoWatched = false;

		m_LootBagHolder.SetActive (false);
		m_RobberObject.SetActive (false);
		m_BagsFullText.SetActive (false);
		// The video flag and the failed-throw flag are reset on every enable, so each attempt
		// starts with the video offer available.
		m_bFailedThrow = false;
	}

	void Update() {
		float dt = Time.deltaTime;

		if (m_TapToContinueTimer > 0f) {
			m_TapToContinueTimer -= dt;
			if (m_TapToContinueTimer <= 0f) {
				m_TapToContinueObject.SetActive (true);

				// This reveal hides the loot bag panel, so the bag stays on screen for the whole
				// reward delay.
				m_LootbagPanelAnimator.SetTrigger (m_LootbagPlaneAnimatorHideTrigger);
				m_TapToContinueAnimation.Play();
				m_TapToContinueAnimation.enabled = false;
				m_TapToContinueAnimation.enabled = true;

				m_FlashEffect.gameObject.SetActive ( true );
                m_FlashEffect.Play();
				m_FlashEffect.enabled = false;
				m_FlashEffect.enabled = true;

				m_BagsFullText.SetActive (false);
			}
		}

		if (m_BagsFullTimer > 0f) {
			m_BagsFullTimer -= dt;
			if (m_BagsFullTimer <= 0f) {
				// The bags-full notice appears only after the loot bag clip length set in
				// GiveLootBag, so it follows the bag's own animation.
				m_BagsFullAnimation.Play ();
				m_BagsFullAnimation.enabled = false;
				m_BagsFullAnimation.enabled = true;

				m_BagsFullText.SetActive (true);
			}
		}

		if ( m_fLostTheRobberStingTimer > 0 ) {
			m_fLostTheRobberStingTimer -= Time.deltaTime;
			if ( m_fLostTheRobberStingTimer < 0 ) 
				Main.AudioManager.TryPlaySound(cAudioManager.eSound.LOST_THE_ROBBER_STING, null, true, -1);
		}

		if (m_TapToThrowTimer > 0f) {
			m_TapToThrowTimer -= dt;
			if (m_TapToThrowTimer <= 0f) {
				// The timer starts at the clip's length in StartAnimations, so the tap-to-throw
				// animation first plays one clip length after the prompt appears.
				m_TapToThrowAnimation.Play();
				m_TapToThrowAnimation.enabled = false;
				m_TapToThrowAnimation.enabled = true;
			}
		}
	}

	public void StartAnimations () {

		// Before the FIND_THE_ROBBER FTUE is done, only the FTUE tap button shows and the normal
		// throw button stays hidden.
		if (Main.FTUEManager.HasFTUEBeenDone (cFTUEManager.eFTUEType.FIND_THE_ROBBER)) {
			m_FTUETapToThrowButton.SetActive (false);
			m_TapToThrowTimer = m_TapToThrowAnimation.clip.length;
			m_TapToThrowObject.SetActive (true);
			m_BatonThrowButton.SetActive (true);
		} else {
			m_FTUETapToThrowButton.SetActive (true);
		}
	}

	public void HideAnimations () {
		m_FTUETapToThrowButton.SetActive (false);
		m_RobberFoundCuffsAnimation.gameObject.SetActive (false);
		m_TapToThrowObject.SetActive (false);
		m_BatonThrowButton.SetActive (false);
	}

	void SetState (eState state) {
		switch (state) {
		case eState.PICKING:
			m_CoinRewardTextHolder.gameObject.SetActive (false);
			m_TapToContinueObject.SetActive (false);
			m_TapToThrowObject.SetActive (false);
			m_WatchVideoObject.SetActive (false);
			m_RobberFoundCuffsAnimation.gameObject.SetActive (false);

			m_fFailedThrowTimer = m_RobberFoundCuffsAnimation.GetClip (m_RobberNotFoundCuffsClip).length * 1.5f;
			break;
		case eState.REWARD:
			// The REWARD state does not change m_TapToContinueTimer unless a video was watched.
			// After a hit, the value set earlier in GiveReward stays in place.
			Main.TopBarScreen.SetPanelsVisible (true, false, true);

			if (m_bFailedThrow)
				m_WatchVideoObject.SetActive (!m_bVideoWatched);

			// After a video the delay becomes 1 second for a miss, or the robber clip plus 0.25
			// seconds otherwise.
			if (m_bVideoWatched) {
				if (m_bFailedThrow)
					m_TapToContinueTimer = 1.0f;
				else 
					m_TapToContinueTimer = m_RobberAnimation.clip.length + 0.25f;
			}

			string sText = null;
			// The failure text follows the loot bag rarity from the economy data. Any other rarity
			// leaves sText null.
			switch (Main.GameManager.m_EconomyData.GetFindTheRobberLootBagRarity ()) {
			case eLootBagRarity.COMMON:
				sText = ScriptLocalization.UI_FindTheRobber.FailureCommon;
				break;
			case eLootBagRarity.EPIC:
				sText = ScriptLocalization.UI_FindTheRobber.FailureEpic;
				break;
			case eLootBagRarity.RARE:
				sText = ScriptLocalization.UI_FindTheRobber.FailureRare;
				break;
			}
			m_FailureText.SetText( sText );
			break;
		case eState.FAILED:
			// The FAILED state does no screen work of its own and hands control to the game
			// manager's transition into the game.
			Main.GameManager.StartState (cGameManager.eState.TRANSITION_TO_GAME);
			break;
		}

		m_State = state;
	}

	public void HitRobber (bool bRobberHit = true) {
		if (bRobberHit) {
			m_bFailedThrow = false;

			m_TapToThrowObject.SetActive (false);
			m_RewardType = eFindTheRobberRewardType.ROBBER;
			// GiveReward runs before SetState(REWARD), so the reward timers already exist when the
			// state switch reads or keeps them.
			GiveReward (cPickupManager.ePickupSource.FIND_THE_ROBBER_CAN_1, Main.FindTheRobberScreen.m_PickupSource);
		} else {
			m_bFailedThrow = true;
		}
		
		// SetState runs after m_bFailedThrow is set because the REWARD case uses it to decide
		// whether to offer the video.
		SetState (eState.REWARD);
		
		PlayRobberCaughtCuffsUIAnimation (bRobberHit);
	}

	void GiveReward (cPickupManager.ePickupSource pickupSource, Transform trashCan) {
		iOSHapticFeedback.Instance.Trigger (iOSHapticFeedback.iOSFeedbackType.Success);

		eEnvironment environment = Main.SaveDataPlayer.GetCurrentEnvironment();
		eLootBagRarity lootBagRarity = Main.GameManager.m_EconomyData.GetFindTheRobberLootBagRarity();
      
        Main.SaveDataStats.IncreaseTempStat( cSaveDataComponent_Stats.eStats.ROBBERS_FOUND, 1 );
        Main.SaveDataComponentStats.CheckAchievements( true );

		Main.AudioManager.TryPlaySound( cAudioManager.eSound.GENERIC_SMALL_REWARD_STING, null, true, -1 );

		// The robber's local Y is reset to 0 before it is shown, so its caught animation starts
		// level with the holder.
		Vector3 vPos = m_RobberObject.transform.localPosition;
		vPos.y = 0f;
		m_RobberObject.transform.localPosition = vPos;

		m_RobberObject.SetActive (true);

		int iRandomAnimIndex = Random.Range (0, m_CaughtAnimClips.Length);

		m_RobberAnimation.clip = m_CaughtAnimClips [iRandomAnimIndex];
		m_RobberAnimation.Play();
		m_RobberAnimation.enabled = false;
		m_RobberAnimation.enabled = true;
		
		// The idle clip is queued to start when the caught clip finishes, so the robber keeps
		// moving during the reward.
		m_RobberAnimation.PlayQueued( m_CaughtAnimIdleClips [iRandomAnimIndex].name );
		
		// This must be set before GiveLootBag, which uses it as the delay for the robber pickup
		// and its sound. Example: a 1.5 s clip plus 0.5 s gives 2 s.
		m_TapToContinueTimer = m_RobberAnimation.clip.length + m_fFoundRobberAdditionalTime;
		
		GiveLootBag (pickupSource, environment, lootBagRarity);

		// IncrementRobbersCaught already ran inside GiveLootBag, so on the very first catch this
		// reads 1 and logs the FTUE completion once.
		if (Main.SaveDataPlayer.GetRobbersCaught () == 1) {
			Main.AnalyticsManager.LogFTUE( "FTUE:EnterGame:Complete", -1 );
		}

        Main.TransitionScreen.SetRobberFound(m_RewardType == eFindTheRobberRewardType.ROBBER);
		Main.GameManager.m_EconomyData.ProcessFindTheRobberWeightings( m_RewardType );
        Main.TimeManager.MarkSaveDirty();
	}

	void GiveCurrency (cPickupManager.ePickupSource pickupSource, Transform trashCan, eCurrencyType type, int nAmount, string why) {
		float fDifficulty = Main.GameManager.m_DifficultyData.GetCurrentDifficulty() - 1;
		float fRewardModifier = Main.GameManager.m_EconomyData.m_FindTheRobberDifficultyRewardModifier * fDifficulty;
		int iReward = Mathf.CeilToInt( nAmount * fRewardModifier ) + nAmount;

		switch (type) {
		case eCurrencyType.COINS:              
			Main.PickupManager.SpawnUIPickup(cPickupManager.ePickupType.COINS, cPickupManager.ePickupDestination.COINS, pickupSource, iReward);
			Main.SaveDataStats.IncreaseTempStat( cSaveDataComponent_Stats.eStats.FIND_THE_ROBBER_COINS_COLLECTED, iReward );

			m_CoinRewardTextHolder.gameObject.SetActive (true);

			m_CoinRewardTextHolder.position = trashCan.position;
			Vector3 vPos = m_CoinRewardTextHolder.localPosition;
			vPos.z = 0f;
			m_CoinRewardTextHolder.localPosition = vPos;

			m_CoinRewardAnimation.Play();
			m_CoinRewardAnimation.enabled = false;
			m_CoinRewardAnimation.enabled = true;

			m_CoinRewardText.SetText( string.Format ("+{0}", iReward) );

			Main.Coins.DepositReward (iReward, why);

			GameAnalytics.NewResourceEvent (GAResourceFlowType.Source, "Coins", iReward, "TrashCan", why);
		    break;
		}

		Main.SaveDataStats.IncreaseSaveStat( cSaveDataComponent_Stats.eStats.FAILED_FIND_THE_ROBBERS, 1 );
	}

	void GiveLootBag (cPickupManager.ePickupSource pickupSource, eEnvironment environment, eLootBagRarity rarity) {
		m_LootBagHolder.SetActive (true);

		m_LootbagPanelAnimator.SetTrigger (m_LootbagPlaneAnimatorShowTrigger);

		// accessin into enum and rarity enum are depedant on these being sequential
		cPickupManager.ePickupType pickupType = cPickupManager.ePickupType.LOOT_BAG_COMMON + (int)rarity;

		// A return of -1 means every bag slot is full. Otherwise the slot index maps to
		// destination LOOT_BAG_0 + index, and the destination enum must keep that order.
		int nBagIndex = Main.LootBagManager.AttemptToGiveLootBag( environment, rarity );
		// A return of -1 means every bag slot is full. In that case the bag flies to BAGS_FULL and
		// the bags-full notice is scheduled instead of booking the bag.
		if( nBagIndex != -1 ) {
			cPickupManager.ePickupDestination pickupDestination = cPickupManager.ePickupDestination.LOOT_BAG_0 + nBagIndex;
			Main.PickupManager.SpawnUIPickup( pickupType, pickupDestination, pickupSource, 1, m_LootbagAnimClip.length );
			Main.SaveDataPlayer.IncrementLootBagRarityReceived( rarity );
			Main.SaveDataPlayer.IncrementLootBagsReceived();

			Main.AudioManager.TryPlaySound( cAudioManager.eSound.CLUE_FOUND, m_LootbagAnimClip.length, true, -1 );
			// A zero here cancels any bags-full notice still pending from an earlier catch.
			m_BagsFullTimer = 0;
		}
		else {
			Main.PickupManager.SpawnUIPickup( pickupType, cPickupManager.ePickupDestination.BAGS_FULL, pickupSource, 1, m_LootbagAnimClip.length );
			Main.AudioManager.TryPlaySound( cAudioManager.eSound.DUPLICATE_ITEM, m_LootbagAnimClip.length, true, -1 );
			m_BagsFullTimer = m_LootbagAnimClip.length;
		}

		Main.PickupManager.SpawnUIPickup( cPickupManager.ePickupType.ROBBERS, cPickupManager.ePickupDestination.ROBBERS, pickupSource, 1, m_TapToContinueTimer);
		Main.AudioManager.TryPlaySound( cAudioManager.eSound.CRIMINAL_COLLECTED, m_TapToContinueTimer, true, -1 );

		Main.SaveDataPlayer.IncrementRobbersCaught();
		Main.CharacterController.RobberCaught();
		// A successful catch resets the failed streak stat to zero.
		Main.SaveDataStats.SetSaveStat( cSaveDataComponent_Stats.eStats.FAILED_FIND_THE_ROBBERS, 0 );
	}

	public void VideoWatched() {
		m_bVideoWatched = true;
		// Going back to PICKING with m_bVideoWatched set means the next REWARD hides the video
		// offer and starts the tap-to-continue delay.
		SetState (eState.PICKING);
	}

	void PlayRobberCaughtCuffsUIAnimation (bool bHitRobber) {
		// All children of the cuffs object are turned off before the clip replays, so nothing from
		// the previous outcome stays visible.
		for (int i = 0; i < m_RobberFoundCuffsAnimation.transform.childCount; ++i) {
			m_RobberFoundCuffsAnimation.transform.GetChild (i).gameObject.SetActive (false);
		}

		m_RobberFoundCuffsAnimation.clip = m_RobberFoundCuffsAnimation.GetClip (!bHitRobber ? m_RobberNotFoundCuffsClip : m_RobberFoundCuffsClip);
		// Rewinding restarts the chosen clip from its beginning even if it was played before.
		m_RobberFoundCuffsAnimation.Rewind ();
		m_RobberFoundCuffsAnimation.gameObject.SetActive (true);
		
		m_RobberFoundCuffsAnimation.enabled = false;
		m_RobberFoundCuffsAnimation.enabled = true;

		if (!bHitRobber) {
			// Example: with a 2 s escape clip, the sting plays about 1.7 s in.
			m_fLostTheRobberStingTimer = m_RobberFoundCuffsAnimation.clip.length * 0.85f;
		}
	}
	
	public bool IsPicking()
	{
		return m_State == eState.PICKING;
	}
}

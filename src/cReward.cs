/*
 * Drives a spinning world reward that lives until its kill timer runs out or it is collected.
 * SpawnReward activates it with an optional currency and amount. GiveReward either pays coins and
 * launches a pickup icon toward the coin display, or, with no currency, acts on the reward type.
 * Both paths end in Kill, which deactivates it for reuse.
 */
using UnityEngine;

public class cReward : MonoBehaviour
{
    [HideInInspector]
    public cRewardManager.eRewardType m_RewardType;
    [HideInInspector]
    public bool m_bAlive;

    [Header("Misc")]
    public Transform m_PickupSpawnPosition;
    public float m_SpinSpeed;
    public bool m_Immediate;

    private eCurrencyType m_CurrencyType;
    private int m_nAmount;
    private Transform m_Transform;
    private float m_fKillTimer;

    void Awake()
    {
        m_Transform = transform;

        if (m_PickupSpawnPosition == null)
        {
            m_PickupSpawnPosition = m_Transform;
        }

        // Starts inactive until SpawnReward activates it.
        Kill();
    }

    void Update()
    {
        if (m_bAlive == true)
        {
            float fDeltaTime = Time.deltaTime;
            m_fKillTimer -= fDeltaTime;

            if (m_fKillTimer > 0f)
            {
                Vector3 vRot = m_Transform.localEulerAngles;
                vRot.y += (m_SpinSpeed * fDeltaTime);
                m_Transform.localEulerAngles = vRot;
            }
            else
            {
                // Expiring this way grants nothing, because GiveReward is never called.
                Kill();
            }
        }
    }

    public void SpawnReward(Vector3 spawnPosition, eCurrencyType currencyType, int nAmount, float fKillTime)
    {
        this.gameObject.SetActive(true);
        // Set as a local position, so it is relative to the parent.
        m_Transform.localPosition = spawnPosition;
        m_CurrencyType = currencyType;
        m_nAmount = nAmount;
        m_fKillTimer = fKillTime;
        // Kill disabled the component, so it must be re-enabled for Update to run again.
        this.enabled = true;

        m_bAlive = true;
    }

    public void SpawnReward(Vector3 spawnPosition, float fKillTime)
    {
        // No currency, so GiveReward takes the reward-type branch.
        SpawnReward(spawnPosition, eCurrencyType.NOT_SET, 0, fKillTime);
    }

    public void GiveReward()
    {
        if (m_CurrencyType != eCurrencyType.NOT_SET)
        {
            switch (m_CurrencyType)
            {
                case eCurrencyType.COINS:
                    {
                        if (m_Immediate == true)
                        {
                            // The enum is cast to an index into s_RewardTypeStrings, so that
                            // array's order must match eRewardType.
                            Main.Coins.DepositReward(m_nAmount, cRewardManager.s_RewardTypeStrings[(int)m_RewardType]);
                        }
                        else
                        {
                            Main.Coins.Collect(m_nAmount);
                        }

                        Main.AudioManager.TryPlaySound(cAudioManager.eSound.COLLECT_COIN);
                    }
                    break;
            }

            // Runs for any currency type, though only COINS pays out above; the icon always flies
            // to the COINS destination.
            cPickupManager.ePickupType nType = cGlobalData.ConvertCurrencyTypeToPickupType(m_CurrencyType);
            Main.PickupManager.SpawnWorldPickup(nType, cPickupManager.ePickupDestination.COINS, m_PickupSpawnPosition, m_nAmount);
        }
        else
        {
            switch (m_RewardType)
            {
                case cRewardManager.eRewardType.POINTS:
                    {
                        Main.CharacterController.PickupGot();
                    }
                    break;
            }
        }

        // Checked outside both branches; in the no-currency overload m_nAmount is 0, so the stat
        // then gains nothing.
        if (m_RewardType == cRewardManager.eRewardType.ROBBER_COIN)
        {
            Main.SaveDataStats.IncreaseTempStat(cSaveDataComponent_Stats.eStats.ROBBER_COINS_COLLECTED, m_nAmount);
        }

        // Runs even when no case matched, so the reward always disappears once given.
        Kill();
    }

    public void Kill()
    {
        this.gameObject.SetActive(false);
        this.enabled = false;
        m_bAlive = false;
    }
}

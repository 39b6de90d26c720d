using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a pool of cReward objects per reward type and places them in the level: the points
/// pickups that obstacles drop and the coin chains the robber leaves behind. Rewards are children
/// of this object, so spawn positions are local to it.
/// </summary>
public class cRewardManager : MonoBehaviour
{
    public enum eRewardType
    {
        POINTS,
        ROBBER_COIN
    }

    /// <summary>
    /// The reward type names, indexed by eRewardType, used as the reason of a deposit.
    /// </summary>
    public static string[] s_RewardTypeStrings = Enum.GetNames(typeof(eRewardType));

    [Serializable]
    public class cRewardPool
    {
        public eRewardType m_RewardType;
        public cReward m_Prefab;
        public int m_InitialCount = 10;
    }

    public cRewardPool[] m_RewardPools;

    private Dictionary<int, cRewardPool> m_PoolData;
    private Dictionary<int, List<cReward>> m_Rewards;
    private Transform m_Transform;

    void Awake()
    {
        m_Transform = transform;

        m_PoolData = new Dictionary<int, cRewardPool>(m_RewardPools.Length);
        m_Rewards = new Dictionary<int, List<cReward>>(m_RewardPools.Length);

        for (int i = 0; i < m_RewardPools.Length; i++)
        {
            cRewardPool pool = m_RewardPools[i];
            m_PoolData[(int)pool.m_RewardType] = pool;
            m_Rewards[(int)pool.m_RewardType] = new List<cReward>(pool.m_InitialCount);

            for (int j = 0; j < pool.m_InitialCount; j++)
            {
                CreateReward(pool);
            }
        }

        Main.RewardManager = this;
    }

    /// <summary>
    /// A reward without currency, e.g. the points an obstacle drops.
    /// </summary>
    public void SpawnReward(eRewardType rewardType, Vector3 spawnPosition, float fKillTime)
    {
        GetFreeReward(rewardType).SpawnReward(spawnPosition, fKillTime);
    }

    /// <summary>
    /// A reward that pays nAmount of a currency when the player runs through it.
    /// </summary>
    public void SpawnReward(eRewardType rewardType, Vector3 spawnPosition, eCurrencyType currencyType, int nAmount, float fKillTime)
    {
        GetFreeReward(rewardType).SpawnReward(spawnPosition, currencyType, nAmount, fKillTime);
    }

    /// <summary>
    /// Removes every live reward of the type from the level.
    /// </summary>
    public void KillAll(eRewardType rewardType)
    {
        List<cReward> rewards;
        if (!m_Rewards.TryGetValue((int)rewardType, out rewards))
        {
            return;
        }

        for (int i = 0; i < rewards.Count; i++)
        {
            if (rewards[i].m_bAlive)
            {
                rewards[i].Kill();
            }
        }
    }

    /// <summary>
    /// The pool grows when every reward of the type is alive.
    /// </summary>
    private cReward GetFreeReward(eRewardType rewardType)
    {
        List<cReward> rewards = m_Rewards[(int)rewardType];

        for (int i = 0; i < rewards.Count; i++)
        {
            if (!rewards[i].m_bAlive)
            {
                return rewards[i];
            }
        }

        return CreateReward(m_PoolData[(int)rewardType]);
    }

    private cReward CreateReward(cRewardPool pool)
    {
        cReward reward = Instantiate(pool.m_Prefab, m_Transform, false);
        reward.m_RewardType = pool.m_RewardType;
        m_Rewards[(int)pool.m_RewardType].Add(reward);

        return reward;
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies pickups from a source to a counter on screen. An amount is split over a few pickups that
/// burst out of the source and fly to the destination, which is told of each arrival. The amounts
/// still in flight are kept per type so that counters can leave them off their totals until they
/// land.
/// </summary>
public class cPickupManager : MonoBehaviour
{
    /// <summary>
    /// cFindTheRobberScreen picks the loot bag types as 6 + (int)eLootBagRarity, so the loot bags
    /// start at 6 in rarity order.
    /// </summary>
    public enum ePickupType
    {
        NOT_SET = -1,
        COINS = 0,
        ROBBERS,
        CLUES,
        CLUE_ITEM,
        LOOT_ITEM,
        LOOT_BAG_COMMON = 6,
        LOOT_BAG_RARE,
        LOOT_BAG_EPIC,
        LOOT_BAG_FREE
    }

    public enum ePickupSource
    {
        NOT_SET = -1,
        RESULTS_VIDEO = 0,
        FIND_THE_ROBBER_CAN_1,
        LOOT_BAG_CURRENCY,
        LOOT_BAG_ITEM,
        LOOT_BAG_CLUE,
        TOP_BAR_CLUE
    }

    /// <summary>
    /// The loot bag slots are 4 + slot (cFindTheRobberScreen), the character item slots
    /// LOOT_ITEM_0 + slot and the clue slots of the top bar TOP_BAR_CLUE_0 + index, so each run is
    /// consecutive.
    /// </summary>
    public enum ePickupDestination
    {
        NOT_SET = -1,
        COINS = 0,
        ROBBERS,
        CLUES,
        BAGS_FULL,
        LOOT_BAG_0 = 4,
        LOOT_BAG_1,
        LOOT_BAG_2,
        LOOT_BAG_3,
        LOOT_ITEM_0,
        LOOT_ITEM_1,
        LOOT_ITEM_2,
        TOP_BAR_CLUE_0,
        TOP_BAR_CLUE_1,
        TOP_BAR_CLUE_2
    }

    /// <summary>
    /// How the pickups of one type look and move. Times are in seconds, scales are uniform.
    /// </summary>
    [Serializable]
    public class cPickupData
    {
        public ePickupType m_PickupType = ePickupType.NOT_SET;
        public cPickup m_Prefab;

        [Header("Count")]
        public int m_MaxPickups = 10;
        public float m_DelayPerPickup = 0.05f;

        [Header("Explode")]
        public float m_ExplodeTime = 0.3f;
        public float m_ExplodeRadius = 50f;
        public float m_StartScale = 0f;
        public float m_ExplodeScale = 1f;
        public AnimationCurve m_ExplodeMovementCurve;
        public AnimationCurve m_ExplodeScaleCurve;

        [Header("Wait")]
        public float m_WaitTime = 0.1f;

        [Header("Flight")]
        public float m_FlightTime = 0.6f;
        public float m_FlightScale = 1f;
        public AnimationCurve m_FlightMovementCurve;
        public AnimationCurve m_FlightScaleCurve;
    }

    public cPickupData[] m_PickupData;

    /// <summary>
    /// The UI holder the pickups fly in; world pickups are placed in its rect.
    /// </summary>
    public RectTransform m_PickupParent;

    private Dictionary<int, cPickupData> m_DataByType;
    private Dictionary<int, List<cPickup>> m_Pools;
    private Dictionary<int, cPickupSource> m_Sources = new Dictionary<int, cPickupSource>();
    private Dictionary<int, cPickupDestination> m_Destinations = new Dictionary<int, cPickupDestination>();
    private Dictionary<int, int> m_AmountsInFlight = new Dictionary<int, int>();

    void Awake()
    {
        m_DataByType = new Dictionary<int, cPickupData>(m_PickupData.Length);
        m_Pools = new Dictionary<int, List<cPickup>>(m_PickupData.Length);

        for (int i = 0; i < m_PickupData.Length; i++)
        {
            int nType = (int)m_PickupData[i].m_PickupType;
            m_DataByType[nType] = m_PickupData[i];
            m_Pools[nType] = new List<cPickup>(m_PickupData[i].m_MaxPickups);
        }

        // Sources and destinations register from their own Awake, so this must come first.
        Main.PickupManager = this;
    }

    public void RegisterPickupSource(cPickupSource source)
    {
        m_Sources[(int)source.m_PickupSource] = source;
    }

    public void RegisterPickupDestination(cPickupDestination destination)
    {
        m_Destinations[(int)destination.m_PickupDestination] = destination;
    }

    /// <summary>
    /// Pickups from a source registered under that enum.
    /// </summary>
    public void SpawnUIPickup(ePickupType type, ePickupDestination destination, ePickupSource source, int nAmount, float fDelay = 0f)
    {
        cPickupSource pickupSource;
        Vector3 vSourcePosition = m_Sources.TryGetValue((int)source, out pickupSource) ? pickupSource.m_Transform.position : Vector3.zero;

        Spawn(type, destination, vSourcePosition, false, nAmount, fDelay);
    }

    /// <summary>
    /// Pickups from a UI object.
    /// </summary>
    public void SpawnUIPickup(ePickupType type, ePickupDestination destination, Transform source, int nAmount, float fDelay = 0f)
    {
        Spawn(type, destination, source.position, false, nAmount, fDelay);
    }

    /// <summary>
    /// Pickups from an object in the level, starting where the game camera shows it on screen.
    /// </summary>
    public void SpawnWorldPickup(ePickupType type, ePickupDestination destination, Transform source, int nAmount, float fDelay = 0f)
    {
        // Viewport 0..1 around the centre of the holder's rect gives its anchored position.
        Vector3 vViewport = Main.CameraManager.m_MainCamera.WorldToViewportPoint(source.position);
        Rect rect = m_PickupParent.rect;
        Vector3 vAnchored = new Vector3((vViewport.x - 0.5f) * rect.width, (vViewport.y - 0.5f) * rect.height, 0f);

        Spawn(type, destination, vAnchored, true, nAmount, fDelay);
    }

    /// <summary>
    /// Called by a pickup when it reaches its destination: its share stops counting as in flight,
    /// then the destination is told.
    /// </summary>
    public void PickupKilled(ePickupDestination destination, ePickupType type, int nPerPickup, bool bFirst)
    {
        RemovePickupAmount(type, nPerPickup);

        cPickupDestination pickupDestination;
        if (m_Destinations.TryGetValue((int)destination, out pickupDestination))
        {
            pickupDestination.PickupKilled(nPerPickup);
        }
    }

    /// <summary>
    /// The amount of this type still on its way to a counter.
    /// </summary>
    public int GetPickupAmount(ePickupType type)
    {
        int nAmount;
        m_AmountsInFlight.TryGetValue((int)type, out nAmount);
        return nAmount;
    }

    public void AddPickupAmount(ePickupType type, int nAmount)
    {
        m_AmountsInFlight[(int)type] = GetPickupAmount(type) + nAmount;
    }

    public void RemovePickupAmount(ePickupType type, int nAmount)
    {
        m_AmountsInFlight[(int)type] = GetPickupAmount(type) - nAmount;
    }

    /// <summary>
    /// Splits the amount over at most m_MaxPickups pickups; the first carries the remainder, so
    /// the shares add up to the amount. A type without pickup data flies nothing.
    /// </summary>
    private void Spawn(ePickupType type, ePickupDestination destination, Vector3 vSourcePosition, bool bWorld, int nAmount, float fDelay)
    {
        cPickupData data;
        if (nAmount <= 0 || !m_DataByType.TryGetValue((int)type, out data))
        {
            return;
        }

        cPickupDestination pickupDestination;
        Vector3 vDestPosition = m_Destinations.TryGetValue((int)destination, out pickupDestination) ? pickupDestination.m_Transform.position : Vector3.zero;

        int nPickups = Mathf.Max(1, Mathf.Min(nAmount, data.m_MaxPickups));
        int nPerPickup = nAmount / nPickups;
        int nRemainder = nAmount - (nPerPickup * nPickups);

        AddPickupAmount(type, nAmount);

        for (int i = 0; i < nPickups; i++)
        {
            cPickup pickup = GetFreePickup(data);
            pickup.m_PickupType = type;
            pickup.m_PickupDestination = destination;

            bool bFirst = (i == 0);
            int nShare = bFirst ? nPerPickup + nRemainder : nPerPickup;
            float fPickupDelay = fDelay + (i * data.m_DelayPerPickup);

            pickup.Spawn(vSourcePosition, vDestPosition, fPickupDelay, data.m_ExplodeTime, data.m_WaitTime, nShare, bWorld, bFirst);
        }
    }

    /// <summary>
    /// A pickup is free once it is DEAD; the pool grows when all are flying.
    /// </summary>
    private cPickup GetFreePickup(cPickupData data)
    {
        List<cPickup> pool = m_Pools[(int)data.m_PickupType];

        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i].m_State == cPickup.eState.DEAD)
            {
                return pool[i];
            }
        }

        cPickup pickup = Instantiate(data.m_Prefab, m_PickupParent, false);
        pickup.Init(data);
        pool.Add(pickup);

        return pickup;
    }
}

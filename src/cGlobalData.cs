/*
 * Shared constants, PlayerPrefs keys and static helpers for layers, number and time text, and coin
 * rewards. The number and time formatters write into one static cSpeedString, m_SpeedString, so
 * each call through it replaces the text built by the one before. The cSpeedString overload of
 * SetFormattedNumber formats into the caller's own buffer instead.
 */
using UnityEngine;
using TMPro;

public static class cGlobalData
{
    public const string PREF_KEY_QUALITY_LEVEL = "prefs_key_quality_level";
	public const string PREFS_KEY_RUNS_PER_SESSION = "prefs_key_runs_per_session";    

    //Board Store Scroll Pos
    public const string PREFS_BOARD_STORE_SCROLL = "prefs_board_store_scroll";

    //Useful Layer Values
    public static int Layer_UI = LayerMask.NameToLayer("UI");
    

    //Data constants
    public const int MAX_CRIME_LORDS = 6;
    public const int MAX_ENVIRONMENTS = 10;
    public const int MAX_CHARACTERS = 100;
    public const int MAX_ROBBER_NAMES = 50;

    public const int NUM_LOOT_ITEMS = 3;
    public const int NUM_LOOT_BAGS = 4;

    public static string[] m_LootBagRarityStrings = { "LootBag/Common", "LootBag/Rare", "LootBag/Epic", "LootBag/Free" };
    
    /// <summary>
    /// Depth-first: sets this object's layer, then recurses into each child, so the whole hierarchy
    /// below ends up on newLayer.
    /// </summary>
    public static void SetLayerRecursively(Transform objectTransform, int newLayer)
    {
        objectTransform.gameObject.layer = newLayer;

        //Loop through ALL children in transform setting every thing to the same layer - might not preform too great
        Transform childTransform = null;
        int numChildren = objectTransform.childCount;

        for (int childIndex = 0; childIndex < numChildren; childIndex++)
        {
            childTransform = objectTransform.GetChild(childIndex);
            if (childTransform != null)
            {
                SetLayerRecursively(childTransform, newLayer);
            }
        }
    }

    //==========================================
    // SHOP TEXT / COINS
    //==========================================
    public static cSpeedString m_SpeedString = new cSpeedString(64);

    private static void FormatNumber(int number, cSpeedString speedString)
    {
        // Cleared first because the buffer is reused; otherwise the digits would be appended after
        // the previous text.
        speedString.Clear();
        speedString.Append(number);

        //Append Commas
        int stringLength = speedString.string_builder.Length;
        // Commas are inserted from the right every three digits, e.g. 1234567 becomes 1,234,567. A
        // leading minus sign is not a digit, so -123 stays -123.
        for (int i = stringLength - 3; i > (number < 0 ? 1 : 0); i -= 3)
        {
            // E.g. -1234 has length 5, so a single comma goes in at index 2, giving -1,234.
            speedString.string_builder.Insert(i, ",");
        }
    }

    public static void SetFormattedNumber(TMP_Text textObject, int number)
    {
        FormatNumber(number, m_SpeedString);
        textObject.SetText(m_SpeedString.string_base);
    }

    public static void SetFormattedNumber(cSpeedString speedString, int number)
    {
        FormatNumber(number, speedString);
    }

    private static void FormatTime(float seconds, bool bIncludeHours = true)
    {
        // Seconds round up, so 59.2 becomes 60 and shows as 00:01:00.
        int CeilTotalSeconds = (int)Mathf.Ceil(seconds);

        int Minutes = CeilTotalSeconds / 60;
        int Hours = Minutes / 60;       

        m_SpeedString.Clear();

        // An hour or more always prints hours, minutes and seconds, whatever bIncludeHours says.
        // E.g. 3725.2 rounds to 3726, which is 1 hour, 2 minutes and 6 seconds, shown as 01:02:06.
        // Hours above 99 print with more digits.
        if (Minutes >= 60)
        {
            CeilTotalSeconds -= Minutes * 60;
            Minutes -= Hours * 60;

            if (Hours < 10) m_SpeedString.Append("0");
            m_SpeedString.Append(Hours);
            m_SpeedString.Append(":");

            if (Minutes < 10) m_SpeedString.Append("0");
            m_SpeedString.Append(Minutes);
            m_SpeedString.Append(":");

            if (CeilTotalSeconds < 10) m_SpeedString.Append("0");
            m_SpeedString.Append(CeilTotalSeconds);

        }
        else if (CeilTotalSeconds >= 60)
        {
            CeilTotalSeconds -= Minutes * 60;
            
            // Without hours the result is MM:SS, so 125 s gives 02:05, or 00:02:05 with hours.
            if (bIncludeHours)
            {
                m_SpeedString.Append("00:");
            }

            //Minutes Section - won't contain hours!
            if (Minutes < 10) m_SpeedString.Append("0");
            m_SpeedString.Append(Minutes);
            m_SpeedString.Append(":");

            //Seconds Section
            if (CeilTotalSeconds < 10) m_SpeedString.Append("0");
            m_SpeedString.Append(CeilTotalSeconds);
        }
        else
        {
            //Seconds Section only
            m_SpeedString.Append(!bIncludeHours ? "00:" : "00:00:");
            // Under a minute only the zero prefix is added, so 42.3 s becomes 00:43 or 00:00:43.
            if (CeilTotalSeconds < 10) m_SpeedString.Append("0");
            m_SpeedString.Append(CeilTotalSeconds);
        }
    }

    public static void SetFormattedTime(this TMP_Text textObject, float seconds, bool bIncludeHours = true)
    {        
        FormatTime(seconds, bIncludeHours);
        textObject.SetText(m_SpeedString.string_base);
    }

    public static string GetFormattedTime(float seconds, bool bIncludeHours = true)
    {
        FormatTime(seconds, bIncludeHours);
        return m_SpeedString.string_base;
    }

    public static cPickupManager.ePickupType ConvertCurrencyTypeToPickupType(eCurrencyType currencyType)
    {
        cPickupManager.ePickupType PickupType = cPickupManager.ePickupType.NOT_SET;
        // Only COINS has a pickup type; every other currency returns NOT_SET.
        switch (currencyType)
        {
            case eCurrencyType.COINS: PickupType = cPickupManager.ePickupType.COINS; break;
        }

        return PickupType;
    }

    //For coin reward amounts
    public static int RoundDownToNearest(int number, int round)
    {
        // Integer division truncates toward zero. 1234 to the nearest 100 gives 1200, -7 to the
        // nearest 5 gives -5, and a round of 0 throws DivideByZeroException.
        return (number / round) * round;
    }

    //For worldmap coins reward
    public static int ModifyCoinsAmount(int nAmount)
    {
        // Doubles once when the coin_doubler_01 balance is positive, however large that balance
        // is.
        if (Main.FatStoreManager.GetItemBalance("coin_doubler_01") > 0)
        {
            nAmount *= 2;
        }

        return nAmount;
    }

    
}

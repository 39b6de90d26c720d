/*
 * Builds a random "First Last" robber name for the current environment without repeating names.
 * Each part keeps its own cache of unused name indices, rebuilt from save data when the
 * environment changes or the cache empties. If save data shows every name of that type was used,
 * they are reset first. Each pick is removed from the cache and recorded as used, and the two
 * parts are joined in a reused cSpeedString buffer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cRobberNameGenerator : MonoBehaviour
{
    /// <summary>
    /// Indices of names not yet used, tagged with the environment they were built for; starting at
    /// NOT_SET forces a rebuild on the first call.
    /// </summary>
    public class cAvailableNames
    {
        public eEnvironment m_LastEnvironment = eEnvironment.NOT_SET;
        public List<int> m_Names = new List<int>(32);
    }

    cAvailableNames m_FirstNames = new cAvailableNames();
    cAvailableNames m_LastNames = new cAvailableNames();

    cSpeedString m_SpeedString = new cSpeedString(64);

    private void Awake()
    {
        Main.RobberNameGenerator = this;
    }

    private string GetName(eRobberNameType nameType, cAvailableNames availableNames)
    {
        cEnvironmentData l_EnvironmentData = Main.EnvironmentManager.GetCurrentEnvironmentData();

        if ((availableNames.m_LastEnvironment != l_EnvironmentData.m_EnvironmentType) || (availableNames.m_Names.Count <= 0))
        {
            if (Main.SaveDataPlayer.AreAnyNamesAvailable(l_EnvironmentData.m_EnvironmentType, nameType) == false)
            {
                Main.SaveDataPlayer.ResetNames(l_EnvironmentData.m_EnvironmentType, nameType);
            }

            int l_Count = l_EnvironmentData.GetRobberNamesCount(nameType);

            availableNames.m_Names.Clear();
            for (int l_Index = 0; l_Index < l_Count; ++l_Index)
            {
                if (Main.SaveDataPlayer.HasUsedNameBefore(l_EnvironmentData.m_EnvironmentType, nameType, l_Index) == false)
                {
                    availableNames.m_Names.Add(l_Index);
                }
            }

            availableNames.m_LastEnvironment = l_EnvironmentData.m_EnvironmentType;
        }

        // The list can still be empty if the environment has no names of this type, and then
        // "Error" is returned.
        if (availableNames.m_Names.Count > 0)
        {
            int l_AvailableNamesIndex = UnityEngine.Random.Range(0, availableNames.m_Names.Count);
            int l_Index = availableNames.m_Names[l_AvailableNamesIndex];
            availableNames.m_Names.RemoveAt(l_AvailableNamesIndex);

            Main.SaveDataPlayer.UsedName(l_EnvironmentData.m_EnvironmentType, nameType, l_Index);

            string l_Name = l_EnvironmentData.GetRobberName(l_Index, nameType);

            return l_Name;
        }

        return "Error";
    }

    public string GetRandomRobberName()
    {
        m_SpeedString.Clear();

        m_SpeedString.Append(GetName(eRobberNameType.FIRST, m_FirstNames));
        m_SpeedString.Append(" ");
        m_SpeedString.Append(GetName(eRobberNameType.LAST, m_LastNames));

        return m_SpeedString.string_base;
    }
}

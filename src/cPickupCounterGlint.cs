/*
 * Plays a particle glint while a robber or clue count has reached the number its reward needs, and
 * stops it otherwise. OnEnable and Update make the same comparison, but OnEnable also clears
 * particles when stopping, so a counter shown again starts with none visible.
 */
using UnityEngine;

public class cPickupCounterGlint : MonoBehaviour
{
    public ParticleSystem m_Particles;
    public enum eType
    {
        NOT_SET = -1,
        ROBBER,
        CLUE,
    }
    
    /// <summary>
    /// With NOT_SET, both numbers are 0, and 0 &gt;= 0 makes the glint play.
    /// </summary>
    public eType m_Type = eType.NOT_SET;

    void OnEnable()
    {
        int current = GetCurrentNumber();
        int max = GetMaxNumber();
        if (current >= max)
        {
            if (!m_Particles.isPlaying)
                m_Particles.Play();
        }
        else
        {
            if (m_Particles.isPlaying)
            {
                m_Particles.Clear();
                m_Particles.Stop();
            }
        }
    }

    void Update()
    {
        int current = GetCurrentNumber();
        int max = GetMaxNumber();
        if (current >= max)
        {
            if (!m_Particles.isPlaying)
                m_Particles.Play();
        }
        else
        {
            if (m_Particles.isPlaying)
                m_Particles.Stop();
        }
    }

    int GetCurrentNumber()
    {
        int nNumber = 0;
        switch(m_Type)
        {
            case eType.ROBBER:
                // Saved total minus the pickup manager's amount of this type; for example, 5
                // caught minus 2 gives 3. Clues also add the CLUE_ITEM amount.
                nNumber = Main.SaveDataPlayer.GetRobbersCaught() - Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.ROBBERS);
                break;
            case eType.CLUE:
                nNumber = Main.SaveDataPlayer.GetClues() - Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.CLUES) + Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.CLUE_ITEM);
                break;
        }
        return nNumber;
    }

    int GetMaxNumber()
    {
        int nNumber = 0;
        switch (m_Type)
        {
            case eType.ROBBER:
                nNumber = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
                break;
            case eType.CLUE:
                nNumber = Main.GameManager.m_EconomyData.m_CluesNeededForIdentityParade;
                break;
        }
        return nNumber;
    }
}

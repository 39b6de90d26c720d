/*
 * Shows the crime lord just caught in an environment set by SetEnvironment, which has to be called
 * before the screen is enabled. On enable it rebuilds the jail and crime lord models from that
 * environment's prefabs when the environment differs from m_LastEnvironment. It then resets the
 * jail door to its first frame, fills in the name of the latest catch and poses the crime lord
 * with a caught animation. PlayJailCoseAnimation later runs the door animation and its sound.
 */
using UnityEngine;
using TMPro;

public class cCrimeLordFoundScreen : MonoBehaviour, IAwake
{
    [SerializeField] private Transform m_JailHolder = null;
    [SerializeField] private TextMeshProUGUI m_NameText = null;
    [SerializeField] private TextMeshProUGUI m_LocationText = null;

    private Transform m_CrimeLordHolder = null;
    private Animation m_JailDoorAnimation = null;
    private cCrimeLord m_CrimeLord = null;
    private eEnvironment m_LastEnvironment = eEnvironment.NOT_SET;
    private eEnvironment m_Environment = eEnvironment.NOT_SET;


    public void OnAwake()
    {
        Main.CrimeLordFoundScreen = this;
    }


    private void OnEnable()
    {
        cEnvironmentData environmentData = Main.EnvironmentManager.GetEnvironmentData(m_Environment);
        // With no data for the environment, the screen keeps whatever it showed before.
        if (environmentData == null)
            return;

        if (m_LastEnvironment != m_Environment)
        {
            if (m_JailHolder.childCount > 0)
            {
                // Every previous jail is removed before the new one is spawned, so the holder ends
                // up with only one.
                for (int childIndex = m_JailHolder.childCount - 1; childIndex >= 0; childIndex--)
                {
                    Destroy(m_JailHolder.GetChild(childIndex).gameObject);
                }
            }


            cJail jail = Instantiate(environmentData.m_JailPrefab, m_JailHolder);
            jail.transform.localPosition = Vector3.zero;
            jail.transform.localEulerAngles = Vector3.zero;
            jail.transform.localScale = Vector3.one;

            // The crime lord holder and the door animation come from the new jail, and any child
            // already placed in that holder is cleared before the crime lord is added.
            m_CrimeLordHolder = jail.m_CrimeLordHolder;
            m_JailDoorAnimation = jail.m_DoorAnimation;

            if (m_CrimeLordHolder.childCount > 0)
            {
                for (int childIndex = m_CrimeLordHolder.childCount - 1; childIndex >= 0; childIndex--)
                {
                    Destroy(m_CrimeLordHolder.GetChild(childIndex).gameObject);
                }
            }

            m_LocationText.SetText(environmentData.GetNameCaps());

            GameObject crimeLord = Instantiate(environmentData.m_CrimeLordPrefab, m_CrimeLordHolder);
            cGlobalData.SetLayerRecursively(crimeLord.transform, m_CrimeLordHolder.gameObject.layer);
            crimeLord.transform.localPosition = Vector3.zero;
            crimeLord.transform.localEulerAngles = Vector3.zero;
            crimeLord.transform.localScale = Vector3.one;
            m_CrimeLord = crimeLord.GetComponent<cCrimeLord>();
        }

        if(m_JailDoorAnimation != null)
            m_JailDoorAnimation.clip.SampleAnimation(m_JailDoorAnimation.gameObject, 0.0f);

        // Caught count minus one is the slot of the latest catch: with 3 caught, the index is 2.
        int index = Main.SaveDataPlayer.GetCrimeLordsCaught(environmentData.m_EnvironmentType) - 1;
        var foundCrimeLord = environmentData.m_CrimeLords[index];

        m_NameText.SetText(foundCrimeLord.GetName());




        if (m_CrimeLord != null)
        {
            m_CrimeLord.Show(environmentData.m_EnvironmentType, index, true);
        }
    }

    public void SetEnvironment(eEnvironment environment)
    {
        m_Environment = environment;
    }


    public void PlayJailCoseAnimation()
    {
        if(m_JailDoorAnimation != null)
        {
            m_JailDoorAnimation.Play();
            Main.AudioManager.TryPlaySound(cAudioManager.eSound.JAIL_CLOSING);
        }
    }
}

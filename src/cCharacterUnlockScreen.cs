/*
 * Presents the character most recently awarded by Main.CharacterManager. Each enable spawns that
 * character's prefab under m_CharacterHolder, labels it with its name and shows the one holder
 * matching its rarity. Update then counts down a short delay before playing the celebration
 * animation and the reward sound. OnDisable destroys the spawned model and cancels any pending
 * delay, so each showing starts from a fresh instance.
 */
using UnityEngine;
using TMPro;

public class cCharacterUnlockScreen : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_CharacterName = null;
    [SerializeField] private Transform m_CharacterHolder = null;

    [SerializeField] private GameObject m_CommonHolder = null;
    [SerializeField] private GameObject m_Rareholder = null;
    [SerializeField] private GameObject m_EpicHolder = null;

    private cCharacterData m_UnlockedCharacter = null;
    private GameObject m_CharacterObject = null;
    private Animation m_Animations = null;
    private float m_fTimer = 0.0f;


    private void OnEnable()
    {
        m_UnlockedCharacter = Main.CharacterManager.GetLastAwardedCharacter();
        // With no awarded character nothing is spawned and the timer stays at zero, so no
        // celebration plays.
        if (m_UnlockedCharacter == null)
            return;

        m_CharacterObject = Instantiate(m_UnlockedCharacter.m_CharacterPrefab, m_CharacterHolder);
        m_CharacterObject.transform.localEulerAngles = new Vector3(0, 0, 0);

        m_Animations = m_CharacterObject.transform.GetComponentInChildren<Animation>(true);
        // Set recursively because the prefab's children would otherwise keep their own layers.
        cGlobalData.SetLayerRecursively(m_CharacterObject.transform, m_CharacterHolder.gameObject.layer);

        cCharacter characterScript = m_CharacterObject.GetComponentInChildren<cCharacter>(true);
        characterScript.Init();
        characterScript.DisableLighting();

        m_CharacterName.SetText(m_UnlockedCharacter.GetCharacterName());

        // Update waits 0.75 seconds before firing the celebration.
        m_fTimer = 0.75f;

        m_CommonHolder.SetActive(m_UnlockedCharacter.m_Rarity == eCharacterRarity.COMMON);
        m_Rareholder.SetActive(m_UnlockedCharacter.m_Rarity == eCharacterRarity.RARE);
        m_EpicHolder.SetActive(m_UnlockedCharacter.m_Rarity == eCharacterRarity.EPIC);
    }


    private void OnDisable()
    {
        if(m_CharacterObject != null)
            Destroy(m_CharacterObject);

        // A celebration still waiting is dropped with the screen.
        m_fTimer = 0.0f;
    }


    private void Update()
    {
        if(m_fTimer > 0.0f)
        {
            m_fTimer -= Time.deltaTime;

            if(m_fTimer <= 0.0f)
            {
                m_fTimer = 0.0f;

                if (m_Animations != null)
                {
                    m_Animations.Play("character_celebration");
                    // Idle is queued to start when the celebration clip ends.
                    m_Animations.PlayQueued("character_idle");
                }

                Main.AudioManager.TryPlaySound(cAudioManager.eSound.GENERIC_REWARD_STING);
            }
        }
    }
}

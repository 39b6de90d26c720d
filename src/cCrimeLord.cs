/*
 * Poses a crime lord model. Show activates it, tints skin and hair from colour indices saved for
 * that environment and slot, looked up in the suspect colour list, and starts a random caught or
 * fidget clip. Hide only deactivates the object.
 */
using UnityEngine;

public class cCrimeLord : MonoBehaviour
{
    private cCharacter m_CharacterScript = null;
    private Animation m_Animation = null;
    [SerializeField] private AnimationClip[] m_FidgetAnimClips = null;
    [SerializeField] private AnimationClip[] m_CaughtAnimClips = null;
    private float m_Timer = 0.0f;


    private void Awake()
    {
        m_Animation = GetComponentInChildren<Animation>(true);
        m_CharacterScript = GetComponent<cCharacter>();
    }


    public void Show(eEnvironment environment, int nIndex, bool bCaught)
    {
        gameObject.SetActive(true);

        int nColourIndex = Main.SaveDataPlayer.GetCrimeLordSkinColour(environment, nIndex);
        Color activeColour = Main.GameManager.m_SuspectData.GetSuspectColour(nColourIndex);
        m_CharacterScript.SetSkinColour(activeColour);

        nColourIndex = Main.SaveDataPlayer.GetCrimeLordHairColour(environment, nIndex);
        activeColour = Main.GameManager.m_SuspectData.GetSuspectColour(nColourIndex);
        m_CharacterScript.SetHairColour(activeColour);

        DoRandomAnimation(bCaught);
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }


    private void DoRandomAnimation(bool bCaught)
    {
        AnimationClip[] clips = (bCaught ? m_CaughtAnimClips : m_FidgetAnimClips);

        // Integer Random.Range excludes the upper bound, so the index is valid whenever the chosen
        // array has at least one clip.
        int index = Random.Range(0, clips.Length);

        float fSpeed = Random.Range(0.9f, 1.1f);
        // A random start point and a speed within 10% of normal keep several crime lords from
        // animating in step.
        float fStartTime = Random.Range(0.0f, 1.0f);
        float fDuration = clips[index].length * fStartTime * (1.0f/fSpeed);

        m_Animation.Play(clips[index].name);
        m_Animation.enabled = false;
        m_Animation.enabled = true;
        m_Animation[clips[index].name].normalizedTime = fStartTime;
        m_Animation[clips[index].name].speed = fSpeed;
    }
}

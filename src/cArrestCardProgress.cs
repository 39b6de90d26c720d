/*
 * Shows progress toward a loot bag as a "caught/required" label and a bar whose fill is the fill
 * image's anchorMax.x. UpdateProgress works out a target fraction from the saved robber count
 * minus the pickup manager's ROBBERS amount, and Update eases the bar from its previous value to
 * that target over m_fLerpTime seconds. The bar snaps on enable, and animates when the saved count
 * changes or the optional pickup destination reports a kill.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class cArrestCardProgress : MonoBehaviour
{
	[SerializeField]
	private cPickupDestination m_PickupDestination = null;

    [SerializeField]
    private TextMeshProUGUI m_ProgressText = null;
	[SerializeField]
	private Image m_BarFill = null;
	[SerializeField]
	private bool m_bShowOpenText = false;

    protected float m_fTargetProgress = 0.0f;
    protected float m_fCurrentProgress = 0.0f;
	private float m_fLerpTimer = 0.0f;
	/// <summary>
	/// Where the current lerp starts. Each UpdateProgress resets it to the bar's current value, so
	/// a change made mid-animation carries on from where the bar is instead of jumping.
	/// </summary>
	private float m_fStartingProgress = -1.0f;
	private float m_fLerpTime = 0.5f;

	private int m_LastRobbersNeeded = -1;
	protected int m_LastRobbersCaught = -1;

	// Use this for initialization
	void Start ()
	{
		cSaveDataComponent_Player.cSaveDataPlayer.OnRobbersCaughtChanged += UpdateProgress;

		if (m_PickupDestination != null)
		{
			m_PickupDestination.m_OnPickupKilledEvent += PickupKilled;
		}
	}

	void OnDestroy()
	{
		cSaveDataComponent_Player.cSaveDataPlayer.OnRobbersCaughtChanged -= UpdateProgress;
	}

	void OnEnable()
	{
		// Passing instant snaps the bar so it never animates from a stale value when the object is
		// shown.
		UpdateProgress(Main.SaveDataPlayer.GetRobbersCaught(), true);
	}

    // Update is called once per frame
    void Update()
    {
        if (m_fCurrentProgress != m_fTargetProgress)
        {
			// Clamping the timer caps t at 1, so the bar lands exactly on the target and current
			// equals target, which stops the loop. With 0.5 s and 0.1 s frames it takes five
			// frames.
			m_fLerpTimer = Mathf.Min(m_fLerpTime, m_fLerpTimer + Time.deltaTime);
			m_fCurrentProgress = Mathf.Lerp(m_fStartingProgress, m_fTargetProgress, m_fLerpTimer / m_fLerpTime);
			Vector2 anchorMax = m_BarFill.rectTransform.anchorMax;
			anchorMax.x = m_fCurrentProgress;
			m_BarFill.rectTransform.anchorMax = anchorMax;
        }
    }

	public virtual void UpdateProgress(int robbersCaught = -1, bool instant = false)
    {
        // Inactive objects skip the update and keep their old target; OnEnable calls this again
        // with the saved count, which brings them back in line.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        float fRobbersRequired = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
        // -1 means "read the saved count", which is how PickupKilled calls it.
        if (robbersCaught == -1)
        {
            robbersCaught = Main.SaveDataPlayer.GetRobbersCaught();
        }

		// Example: 7 saved robbers and 2 ROBBERS pickups against a requirement of 10 give the
		// label "5/10" and a target of 0.5.
		robbersCaught -= Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.ROBBERS);
        m_ProgressText.SetText("{0}/{1}", robbersCaught, fRobbersRequired);
        // Float division, capped at 1 so a count above the requirement still shows a full bar.
        m_fTargetProgress = Mathf.Min(1.0f, robbersCaught / fRobbersRequired);
		if (m_bShowOpenText && m_fTargetProgress >= 1.0f)
		{
			m_ProgressText.SetText(ScriptLocalization.UI_General.Open);
		}
		m_fStartingProgress = m_fCurrentProgress;
		if (instant)
		{
			m_fStartingProgress = m_fTargetProgress;
			m_fCurrentProgress = m_fTargetProgress;
			Vector2 anchorMax = m_BarFill.rectTransform.anchorMax;
			anchorMax.x = m_fCurrentProgress;
			m_BarFill.rectTransform.anchorMax = anchorMax;
		}

		m_LastRobbersNeeded = (int)fRobbersRequired;
		m_LastRobbersCaught = robbersCaught;
		m_fLerpTimer = 0.0f;
    }

	private void PickupKilled(int nAmount)
	{
		UpdateProgress();
	}
}

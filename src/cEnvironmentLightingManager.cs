using UnityEngine;

/// <summary>
/// Manager responsible for updating the lighting prefab.
/// </summary>
public class cEnvironmentLightingManager : MonoBehaviour
{
    #region ACCESSORS

    /// <summary>
    /// The current lighting effect.
    /// </summary>
    private GameObject m_CurrentLighting;
    
	#endregion

    #region PUBLIC INTERFACE

	/// <summary>
	/// Start this instance. Called on starting a scene.
	/// </summary>
	private void Awake()
	{
		// Override pointer.
		Main.EnvironmentLightingManager = this;
        // The environment manager must be set and its save data loaded before this Awake, or the
        // current environment lookup fails.
        UpdateLighting();
	}

    /// <summary>
    /// Forces the lighting manager to update lighting from environment data.
    /// </summary>
    public void UpdateLighting()
    {
        if(m_CurrentLighting != null)
        {
            // The old lighting is destroyed first so only one lighting prefab stays under this
            // object.
            Destroy(m_CurrentLighting);
        }

        m_CurrentLighting = Instantiate(Main.EnvironmentManager.GetCurrentEnvironmentData().m_GameLightingPrefab, transform);
        // Activated after instantiating, so a prefab saved inactive still shows.
        m_CurrentLighting.SetActive(true);
    }

    #endregion
}

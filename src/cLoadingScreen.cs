/*
 * Runs the startup loading screen as a per-frame state machine. After a short delay it starts
 * loading the "Main" scene additively with activation held back, warms shaders once progress
 * passes half, and then lets activation finish. Once loading is done it makes Main active and
 * unloads the "Loading" scene. It waits first only if a cross promo is wanted and still loading,
 * up to a timeout. The progress bar shows elapsed unscaled time against that timeout, not real
 * load progress. On destroy it shows or logs the cross promo and sets the static finished flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cLoadingScreen : MonoBehaviour
{
	enum eState
    {
	    INIT,
	    SHADERS,
        WAIT_FOR_LOAD,
	    CROSS_PROMO_WAIT,
        MAIN_SCENE,
        DONE
    }

    private float m_fTimer;
    private float m_fTimeoutTimer;

	private bool m_bSetRemoteQuality;

    /// <summary>
    /// Child objects are hidden in Start and shown on the fourth Update, when the counter goes from
    /// 0 to -1. After that the counter stays at -1.
    /// </summary>
    private int m_BlankingCounter = 3;
    private eState m_State = eState.INIT;

	public float m_DelayLoadingTime = 0.2f;
    private float m_fTimeoutTimeEnd = 10f;

    public Slider m_ProgressSlider;

    private AsyncOperation m_LoadingProgress;

	public ShaderVariantCollection m_ShaderVariants;

	private int m_nSessions;

	private bool m_bShowCrossPromo = true;
    
	public static bool m_CrossPromoFinished = false;

	private bool m_LoadTimeLogged = false;

	private void Start ()
	{
		// The stored count is the number of earlier sessions, so the very first session gets no
		// cross promo.
		m_nSessions = PlayerPrefs.GetInt("LS_SESSION_COUNT", 0);
		PlayerPrefs.SetInt("LS_SESSION_COUNT", m_nSessions + 1);

		m_bShowCrossPromo = m_nSessions > 0;

        // Set to true at once when no promo will be shown, so the flag does not stay false for the
        // rest of the session.
        m_CrossPromoFinished = !m_bShowCrossPromo;

		m_ProgressSlider.value = 0;

		SetLoadingScreenVisible(false);

	    // Default timeout for the current quality level; a positive remote value may replace it
	    // once loading finishes.
	    m_fTimeoutTimeEnd = Main.QualityManager.GetQualityDefaultTimer(Main.QualityManager.GetQualityLevel());
	}

	void SetLoadingScreenVisible(bool visible)
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(visible);
		}
	}
	
	private void Update()
	{
        // Unscaled time keeps the timeout and progress bar moving even if the time scale is zero.
        m_fTimeoutTimer += Time.unscaledDeltaTime;

        if (m_BlankingCounter >= 0)
        {
            if (--m_BlankingCounter < 0)
            {
                SetLoadingScreenVisible(true);
            }
        }

        switch (m_State)
		{
			case eState.INIT:
			{
				m_fTimer = Mathf.Min(m_fTimer + Time.deltaTime, m_DelayLoadingTime);
                // Holding the timeout timer at the delay keeps the bar from getting ahead while
                // the load has not started. Mathf.Min returns m_DelayLoadingTime exactly, so the
                // equality check below does fire.
                m_fTimeoutTimer = Mathf.Min(m_fTimeoutTimer, m_DelayLoadingTime);

                if (m_fTimer == m_DelayLoadingTime)
				{
					m_State = eState.SHADERS;
					
					m_LoadingProgress = SceneManager.LoadSceneAsync("Main", LoadSceneMode.Additive);
					// With activation held back, the async load stops at progress 0.9 until
					// activation is allowed.
					m_LoadingProgress.allowSceneActivation = false;
				}
				break;
			}
			case eState.SHADERS:
			{
				if(m_LoadingProgress.progress > 0.5f)
				{
					//Warmup shaders
					if(m_ShaderVariants != null)
					{
						m_ShaderVariants.WarmUp();
					}
					m_State = eState.WAIT_FOR_LOAD;
				}
				break;
			}
			case eState.WAIT_FOR_LOAD:
			{
                // 0.9 is the progress the async load reports while it waits for activation.
                if(!m_LoadingProgress.allowSceneActivation && m_LoadingProgress.progress == 0.9f)
                {
					m_LoadingProgress.allowSceneActivation = true;
                }

                if(m_LoadingProgress.isDone)
				{
					//Log first time load
					if(!m_LoadTimeLogged)
					{
						Main.AnalyticsManager.LogAppLoadTime(m_nSessions == 0);
						m_LoadTimeLogged = true;
					}

					//Get quality remote config
					if(!m_bSetRemoteQuality)
					{
						float remotetimeout = Main.TweakablesManager.GetQualityRemoteTimer(Main.QualityManager.GetQualityLevel());
	   					// A remote timeout of zero or less keeps the quality default.
	   					m_fTimeoutTimeEnd = remotetimeout > 0 ? remotetimeout : m_fTimeoutTimeEnd;
	   					m_bSetRemoteQuality = true;
	                }

					//If Cross Promo is ready to go
					if (Main.AdFrameworkInterface.CanShowCrossPromo() && m_bShowCrossPromo)
					{
						//Set main scene active and unload load scene
						SceneManager.SetActiveScene(SceneManager.GetSceneByName("Main"));
						SceneManager.UnloadSceneAsync("Loading");

						m_State = eState.MAIN_SCENE;
					}
					else if(!m_bShowCrossPromo || !Main.AdFrameworkInterface.IsCrossPromoLoading() || m_fTimeoutTimer > m_fTimeoutTimeEnd)
					{
						//Set main scene active and unload load scene
						SceneManager.SetActiveScene(SceneManager.GetSceneByName("Main"));
						SceneManager.UnloadSceneAsync("Loading");

						m_State = eState.MAIN_SCENE;
					}
				}
				break;
			}
			case eState.CROSS_PROMO_WAIT:
			{
				if (!Main.AdFrameworkInterface.IsActive())
				{
					//Set main scene active and unload load scene
					SceneManager.SetActiveScene(SceneManager.GetSceneByName("Main"));
					SceneManager.UnloadSceneAsync("Loading");

					m_State = eState.MAIN_SCENE;

                    Main.AdFrameworkInterface.SetInterstitialBlockTime(10);
				}
				break;
			}
			case eState.MAIN_SCENE:
			{
				if(m_LoadingProgress.isDone)
				{
					m_State = eState.DONE;
				}
				break;
			}
		}

        // Example: with a 10 second timeout and 3 seconds elapsed the bar reads 0.3. It never
        // drops below 0.05 and never goes above 1.
        float progress = Mathf.Clamp(m_fTimeoutTimer / m_fTimeoutTimeEnd, 0.05f, 1f);
		m_ProgressSlider.value = progress;
	}

	private void OnDestroy()
	{
		// The bare check on the ad framework object skips all promo work when that object is
		// missing.
		if (m_bShowCrossPromo && Main.AdFrameworkInterface)
		{
			if (Main.AdFrameworkInterface.CanShowCrossPromo())
			{
				Main.AnalyticsManager.LogCrossPromoShown();

				if(Main.InputManager != null)
				{
					// Input is blocked for the ad framework before the promo is shown.
					Main.InputManager.SetInputBlockerActive(cInputManager.InputBlocker.AdFramework, true);
					Main.AdFrameworkInterface.ShowCrossPromo();
				}
			}
			else if (Main.AdFrameworkInterface.IsCrossPromoLoading())
			{
				Main.AnalyticsManager.LogCrossPromoTimedOut();
			}
			else
			{
				Main.AnalyticsManager.LogCrossPromoNoFill();
			}
		}

        // Set on every destroy, whether or not a promo was shown.
        m_CrossPromoFinished = true;
    }
}

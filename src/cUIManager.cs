/*
 * Central UI service, published through Main.UIManager. Start finds the camera named UICamera and
 * the CanvasScaler object named UI. It then instantiates each page prefab listed in
 * m_PageDrawOrder under that holder with its first child hidden, and orders them so later entries
 * draw on top. Pages and cTextUpdater labels are added through RegisterPage and RegisterText, and
 * back the lookups, show/hide calls and number pushes. The manager also turns safe-area insets and
 * banner advert state into the m_UIBorder values that cSafeRegionHelper reads each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class cUIManager : MonoBehaviour
{
    [Serializable]
    public struct sPageResource
    {
        public cPage.ePage m_Type;
        public GameObject m_Prefab;
    }

    // Public
	[HideInInspector]
    public Camera m_UICamera;
    [HideInInspector]
    [SerializeField]
    public List<sPageResource> m_PageDrawOrder = new List<sPageResource>(32);

    [HideInInspector]
    public Vector2 m_OriginalReferenceRes = new Vector2();
    /// <summary>
    /// Per-edge multipliers on the safe insets, as used in RecalculateUIBorders: x for top, y for
    /// bottom, z for left, w for right.
    /// </summary>
    public Vector4 m_SafeBorderScaling = Vector4.one;
	[HideInInspector]
    public bool m_AdBannerOpen;
	[HideInInspector]
    public bool m_AdBannerTop;
    /// <summary>
    /// Static, so SetSafeAreas can store insets before any manager exists; they are applied the
    /// next time borders are recalculated.
    /// </summary>
    [HideInInspector]
    public static float m_SafeBorderTop;
    [HideInInspector]
    public static float m_SafeBorderBottom;
    [HideInInspector]
    public static float m_SafeBorderLeft;
    [HideInInspector]
    public static float m_SafeBorderRight;
    [HideInInspector]
    public float m_UIBorderTop;
    [HideInInspector]
    public float m_UIBorderBottom;
    [HideInInspector]
    public float m_UIBorderLeft;
    [HideInInspector]
    public float m_UIBorderRight;

    // Private
    int m_AdBannerHeight;
    Transform m_UIHolder;
    CanvasScaler m_CanvasScaler;

    /// <summary>
    /// Keyed by the page enum cast to int. RegisterPage adds to both this and m_PageList, which is
    /// scanned for counts and transitions.
    /// </summary>
    Dictionary<int, cPage> m_Pages = new Dictionary<int, cPage>(32);
    Dictionary<int, List<cTextUpdater>> m_TextToUpdate = new Dictionary<int, List<cTextUpdater>>(64);
    List<cPage> m_PageList = new List<cPage>(32);

    void Awake()
    {
        Main.UIManager = this;
    }

    void Start()
    {
        if (m_UICamera == null)
        {
            // Only used when no camera was assigned. FindObjectsOfType returns active objects, and
            // the first one named exactly UICamera wins.
            Camera[] allCameras = FindObjectsOfType<Camera>();

            for (int i = 0, size = allCameras.Length; i < size; ++i)
            {
                if (allCameras[i].name.CompareTo("UICamera") == 0)
                {
                    m_UICamera = allCameras[i];
                    break;
                }
            }
        }

        m_UIHolder = FindUIHolder();
        // FindUIHolder returns null when no object named UI has a CanvasScaler, and Start cannot
        // continue past this line then.
        m_CanvasScaler = m_UIHolder.GetComponent<CanvasScaler>();

        m_OriginalReferenceRes = m_CanvasScaler.referenceResolution;

        // Load pages here
        int pageDrawCount = m_PageDrawOrder.Count;

        List<Transform> pagePrefabInstances = new List<Transform>(pageDrawCount);
        Dictionary<cPage.ePage, int> pageEnumToOriginalSiblingIndex = new Dictionary<cPage.ePage, int>(pageDrawCount);
        for (int i = 0; i < pageDrawCount; ++i)
        {
            sPageResource pageResource = m_PageDrawOrder[i];

            GameObject pagePrefab = pageResource.m_Prefab;

            // Entries without a prefab or with type NOT_SET are logged and skipped, so they get no
            // instance.
            if (pagePrefab == null)
            {
                Debug.LogError("UI page prefab not found: " + m_PageDrawOrder[i].m_Type);
                continue;
            }
            else
            {
                if (pageResource.m_Type == cPage.ePage.NOT_SET)
                {
                    Debug.LogError("Page enum on the " + pagePrefab.name + " was not set");
                    continue;
                }
            }

            GameObject pageInstance = GameObject.Instantiate(pagePrefab);
            // Each page prefab needs at least one child; the first is deactivated so a freshly
            // made page starts hidden.
            pageInstance.transform.GetChild(0).gameObject.SetActive(false);

            // Maps each type to its index in m_PageDrawOrder. Dictionary.Add throws if a type is
            // listed twice.
            pageEnumToOriginalSiblingIndex.Add(m_PageDrawOrder[i].m_Type, i);

            pagePrefabInstances.Add(pageInstance.transform);

            pageInstance.transform.SetParent(m_UIHolder, false);
        }

        // Next page is drawn on top of the previous
        for (int i = 0, size = pagePrefabInstances.Count; i < size; ++i)
        {
            cPage page = pagePrefabInstances[i].GetComponent<cPage>();
            if (page != null)
            {
                // The lookup uses the instance's own cPage.m_Page, so that must match the type
                // listed for its prefab. Later entries get higher sibling indices and draw over
                // earlier ones; instances without a cPage keep their place.
                pagePrefabInstances[i].SetSiblingIndex(pageEnumToOriginalSiblingIndex[page.m_Page]);
            }
        }

        AdFrameworkManager.BannerAdvertOpened += OnBannerAdvertOpened;
        // Borders are first computed here because they need m_UIHolder and m_OriginalReferenceRes,
        // both set above.
        RecalculateUIBorders();
    }

    void OnDestroy()
    {
        AdFrameworkManager.BannerAdvertOpened -= OnBannerAdvertOpened;
    }

    void OnBannerAdvertOpened(bool bOpened, bool bTop, int nHeight)
    {
        Debug.Log("Banner ad was " + (bOpened ? "opened" : "closed"));
        m_AdBannerOpen = bOpened;
		m_AdBannerTop = bTop;
        m_AdBannerHeight = nHeight;
        RecalculateUIBorders();
    }

    /// <summary>
    /// Stored even without a manager, and recalculated at once when one has started; else its
    /// Start applies them.
    /// </summary>
    public static void SetSafeAreas(float fTop, float fBottom, float fLeft, float fRight)
    {
        m_SafeBorderTop = fTop;
        m_SafeBorderBottom = fBottom;
        m_SafeBorderLeft = fLeft;
        m_SafeBorderRight = fRight;
        if (Main.UIManager && Main.UIManager.m_UIHolder)
        {
            Main.UIManager.RecalculateUIBorders();
        }
    }

    public void RecalculateUIBorders()
    {
		float screenheight = Main.QualityManager.m_NativeResolution.height;
		// ux is the reference height over the native screen height; uy further multiplies it by
		// the holder's height over the screen height. For example, reference 1920, native 960 and
		// holder 1920 give ux 2 and uy 4.
		float ux = m_OriginalReferenceRes.y / screenheight;
        float uy = ux * ((RectTransform)m_UIHolder).sizeDelta.y / screenheight;

        // While a banner is open at the top, the top inset is scaled by 1 and the banner height
        // times ux is added to the top; a bottom banner does the same for the bottom. With ux 2,
        // uy 4 and scaling 1, a 40 top inset gives 10, and a 50 top banner adds 100, for 110.
        float borderXScale = (!m_AdBannerOpen || !m_AdBannerTop) ? m_SafeBorderScaling.x : 1.0f;
        float borderYScale = (!m_AdBannerOpen || m_AdBannerTop) ? m_SafeBorderScaling.y : 1.0f;

        m_UIBorderTop = m_SafeBorderTop * borderXScale / uy + ((!m_AdBannerOpen || !m_AdBannerTop) ? (0) : m_AdBannerHeight) * ux;
        m_UIBorderBottom = m_SafeBorderBottom * borderYScale / uy + ((!m_AdBannerOpen || m_AdBannerTop) ? (0) : m_AdBannerHeight) * ux;
        // Left and right ignore banners and always use the z and w scaling.
        m_UIBorderLeft = m_SafeBorderLeft * m_SafeBorderScaling.z / uy;
        m_UIBorderRight = m_SafeBorderRight * m_SafeBorderScaling.w / uy;
    }

    public void ShowPage(cPage.ePage page)
    {
        // Missing pages are logged here and in IsPageActive, while HidePage, GetPageShownCount and
        // the TryGet methods return quietly.
        if (m_Pages.ContainsKey((int)page))
        {
            m_Pages[(int)page].Show();
        }
        else
        {
            Debug.LogError("[ShowPage] Page " + page + " doesn't exist in the scene!", this.gameObject);
        }
    }

    public void HidePage(cPage.ePage page)
    {
        if (m_Pages.ContainsKey((int)page))
        {
            m_Pages[(int)page].Hide();
        }
    }

    public bool IsPageActive(cPage.ePage page)
    {
        if (m_Pages.ContainsKey((int)page))
        {
            return m_Pages[(int)page].IsPageActive();
        }
        else
        {
            Debug.LogError("[IsPageActive] Page " + page + " doesn't exist in the scene!", this.gameObject);
            return false;
        }
    }

    public int GetActivePageCount()
    {
        int count = 0;
        for (int i = 0, size = m_PageList.Count; i < size; ++i)
        {
            if (m_PageList[i].IsPageActive())
            {
                ++count;
            }
        }
        return count;
    }

    public int GetPageShownCount(cPage.ePage page)
    {
        if (m_Pages.ContainsKey((int)page))
        {
            return m_Pages[(int)page].GetShownCount();
        }
        else
        {
            return 0;
        }
    }

    public void RegisterPage(cPage.ePage page, cPage pageObject)
    {
        // Registering the same page type twice makes Dictionary.Add throw.
        m_Pages.Add((int)page, pageObject);
        m_PageList.Add(pageObject);
    }

    public void RegisterText(cTextUpdater.eText text, cTextUpdater textUpdater)
    {
        // Several labels can share one type; each is appended to that type's list, duplicates
        // included.
        if (!m_TextToUpdate.ContainsKey((int)text))
        {
            List<cTextUpdater> textUpdaters = new List<cTextUpdater>(4);
            textUpdaters.Add(textUpdater);
            m_TextToUpdate.Add((int)text, textUpdaters);
        }
        else
        {
            m_TextToUpdate[(int)text].Add(textUpdater);
        }
    }

    public void UpdateText(cTextUpdater.eText text, int amount, bool bUpdateInactive = false)
    {
        if (m_TextToUpdate.ContainsKey((int)text))
        {
            List<cTextUpdater> textUpdaters = m_TextToUpdate[(int)text];
            for (int i = 0, size = textUpdaters.Count; i < size; ++i)
            {
                cTextUpdater updater = textUpdaters[i];
                // activeSelf checks only the label's own GameObject, not its parents. Inactive
                // labels are skipped unless bUpdateInactive is set.
                if (updater.gameObject.activeSelf || bUpdateInactive)
                {
                    textUpdaters[i].SetFormattedNumber(amount);
                }
            }
        }
    }

    public bool IsTransitioning()
    {
        for (int i = 0, size = m_PageList.Count; i < size; ++i)
        {
            if (m_PageList[i].IsInTransition())
            {
                return true;
            }
        }
        return false;
    }

    public Animator TryGetPageAnimator(cPage.ePage page)
    {
        if (m_Pages.ContainsKey((int)page))
        {
            return m_Pages[(int)page].GetAnimator();
        }
        else
        {
            return null;
        }
    }

    public cPage TryGetPage(cPage.ePage page)
    {
        if (m_Pages.ContainsKey((int)page))
        {
            return m_Pages[(int)page];
        }
        else
        {
            return null;
        }
    }

    public Transform FindUIHolder()
    {
        // FindObjectsOfType skips inactive objects, so the holder must be active when Start runs.
        CanvasScaler[] canvasScalers = FindObjectsOfType<CanvasScaler>();

        for (int i = 0, size = canvasScalers.Length; i < size; ++i)
        {
            if (canvasScalers[i].name.CompareTo("UI") == 0)
            {
                return canvasScalers[i].transform;
            }
        }

        Debug.LogError("Couldn't find UI holder object, make sure that it is present in the scene and has Canvas Scaler component assigned");

        return null;
    }

    public List<sPageResource> GetPageDrawOrder()
    {
        return m_PageDrawOrder;
    }
}

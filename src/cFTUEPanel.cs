/*
 * Changes how a panel looks while an FTUE stage runs and puts it back when the stage ends. The
 * panel registers with the FTUE manager once for each stage it lists. StageStarted then either
 * forces the panel hidden or shown, or raises its sorting layer, sorting order and Z position. It
 * saves the values it replaces in private fields, and StageEnded restores them from those fields.
 * StageEnded therefore depends on a matching StageStarted having run first.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class cFTUEPanel : MonoBehaviour, IAwake {
	[HeaderAttribute("FTUE Stages")]
	public cFTUEStageData[] m_FTUEStageData;
    
	[HeaderAttribute("Sorting")]
	public CustomSortingLayer m_SortingLayer;
	public int m_SortingOrder = 0;
	public float m_ZPositionOffset = 0;

	[HeaderAttribute("Active")]
	public bool m_Hide = false;
	public bool m_Show = false;
    
	private bool m_SavedOverrideSorting;
	private int m_SavedSortingLayerID;
	private int m_SavedSortingOrder;
	private int m_SavedCanvasSortingLayerID;
	private int m_SavedCanvasSortingOrder;
	private float m_SavedZPosition;

	private bool m_SavedActive;

	private SortingGroup m_SortingGroup;
	private Transform m_Transform;
	private Canvas m_Canvas;

	/// <summary>
	/// Both OnAwake and Awake call Init, so this flag keeps the panel from registering twice for
	/// each stage and from fetching its components twice.
	/// </summary>
	private bool m_Init = false;
	
	public void OnAwake() {
		Init();
	}
	
	void Awake() {
		Init();
	}

	void Init() {
		if (!m_Init) {
			for (int i = 0, nCount = m_FTUEStageData.Length; i < nCount; ++i) {
				Main.FTUEManager.RegisterFTUEPanel(m_FTUEStageData[i], this);
			}

			m_SortingGroup = GetComponent<SortingGroup>();
			m_Canvas = GetComponent<Canvas>();

			m_Transform = transform;

			m_Init = true;
		}
	}

	public void StageStarted( cFTUEStageData stageData ) {
		// When both m_Hide and m_Show are set, hiding wins. In that mode the sorting, Z offset and
		// canvas changes below are not applied at all.
		if (m_Hide || m_Show) {
			// The active state is saved so that StageEnded can restore it rather than simply
			// turning the panel back on.
			m_SavedActive = gameObject.activeSelf;

			if (m_Hide) {
				gameObject.SetActive(false);
			} else {
				gameObject.SetActive(true);
			}

		} else {
			// The SortingGroup and Canvas are both optional. Each one is saved and changed only if
			// it was found on this object in Init.
			if (m_SortingGroup != null) {
				m_SavedSortingLayerID = m_SortingGroup.sortingLayerID;
				m_SavedSortingOrder = m_SortingGroup.sortingOrder;
				m_SortingGroup.sortingLayerID = m_SortingLayer.id;
				m_SortingGroup.sortingOrder = m_SortingOrder;
			}

			// Example: at z = 10 with an offset of -5 the panel moves to z = 5. StageEnded writes
			// the saved 10 back instead of subtracting the offset, so any Z movement made during
			// the stage is discarded.
			if (m_ZPositionOffset != 0f) {
				Vector3 vPos = m_Transform.position;
				m_SavedZPosition = vPos.z;
				vPos.z = vPos.z + m_ZPositionOffset;
				m_Transform.position = vPos;
			}

			if (m_Canvas != null) {
				m_SavedOverrideSorting = m_Canvas.overrideSorting;
				m_SavedCanvasSortingLayerID = m_Canvas.sortingLayerID;
				m_SavedCanvasSortingOrder = m_Canvas.sortingOrder;
				// overrideSorting must be on for this canvas's own sorting layer and order to take
				// effect instead of those inherited from a parent canvas.
				m_Canvas.overrideSorting = true;
				m_Canvas.sortingLayerID = m_SortingLayer.id;
				m_Canvas.sortingOrder = m_SortingOrder;
			}
		}
	}

	public void StageEnded( cFTUEStageData stageData ) {
		if (m_Hide || m_Show) {
			// Restores the state saved in StageStarted. Without an earlier StageStarted,
			// m_SavedActive is still false and the panel would be hidden.
			gameObject.SetActive(m_SavedActive);
		} else { 
			if (m_SortingGroup != null) {
				m_SortingGroup.sortingLayerID = m_SavedSortingLayerID;
				m_SortingGroup.sortingOrder = m_SavedSortingOrder;
			}

			if (m_ZPositionOffset != 0f) {
				Vector3 vPos = m_Transform.position;
				vPos.z = m_SavedZPosition;
				m_Transform.position = vPos;
			}

			if (m_Canvas != null) {
				m_Canvas.overrideSorting = m_SavedOverrideSorting;
				m_Canvas.sortingLayerID = m_SavedCanvasSortingLayerID;
				m_Canvas.sortingOrder = m_SavedCanvasSortingOrder;
			}
		}
	}
}

/*
 * Shows the target object once the chosen FTUE is done (or while it is not, if m_Invert is set),
 * re-checking each time this component is enabled.
 */
using UnityEngine;

public class cFTUEObject : MonoBehaviour, IAwake {
	public GameObject m_FTUEObject;
	public bool m_Invert = false;
	public cFTUEManager.eFTUEType m_Type = cFTUEManager.eFTUEType.INVALID;
	
	public void OnAwake() {
		Main.FTUEManager.RegisterFTUEObject( this );
	}
	
	public void OnEnable() {
		Refresh();
	}
	
	public void Refresh() {
		if( !gameObject.activeInHierarchy )
			return;
		
		bool bActivate = Main.FTUEManager.HasFTUEBeenDone( m_Type );
		
		if( m_Invert )
			bActivate = !bActivate;
		
		if( m_FTUEObject.activeSelf != bActivate )
			m_FTUEObject.SetActive( bActivate );
	}
}

/*
 * Drives the shared tutorial overlay for one FTUE stage. Setup shows the text panel only when the
 * stage has body text and a screen type other than NONE. It shows just the child that matches that
 * screen type and fills it with localized text. If a finger marker and a finger animation are
 * given, the finger is moved onto the marker and the chosen clip is played. Screen objects and
 * finger clips are looked up in m_References by enum value.
 */
using UnityEngine;

public class cFTUEScreen : MonoBehaviour, IAwake {
	[HeaderAttribute("Panel")]
	public GameObject m_TutorialPanel;
	public GameObject m_TapToContinue;
	
	[HeaderAttribute("Background")]
	public GameObject m_Background;
	
	[HeaderAttribute("Finger")]
	public Transform m_FingerHolder;
	public Animation m_FingerAnim;
	
	[HeaderAttribute("References")]
	public cFTUEScreenReferences m_References;
	
	public void OnAwake() {
		Main.FTUEScreen = this;
	}
	
	public void Setup( cFTUEStageData stageData, cFTUEFinger finger ) {
		if( !string.IsNullOrEmpty( stageData.m_BodyText ) ) {
			if( stageData.m_ScreenType != cFTUEStageData.eScreenType.NONE ) {
				m_TutorialPanel.SetActive( true );
				
				// Every screen-type root is turned off first, so only the one for this stage stays
				// visible.
				for( int i = 0, nCount = m_References.m_ScreenTypeObjects.Count; i < nCount; ++i )
					m_References.m_ScreenTypeObjects[i].m_RootObject.SetActive( false );
				
				// The screen type's integer value is the list index, so m_ScreenTypeObjects needs
				// one entry per enum value, which ResizeList enforces.
				m_References.m_ScreenTypeObjects[ (int)stageData.m_ScreenType ].m_RootObject.SetActive( true );
				m_References.m_ScreenTypeObjects[ (int)stageData.m_ScreenType ].m_Text.SetText( I2.Loc.ScriptLocalization.Get( stageData.m_BodyText ) );
				m_References.m_ScreenTypeObjects[ (int)stageData.m_ScreenType ].m_Continue.SetActive( stageData.m_TapToContinue );
				m_TapToContinue.SetActive( stageData.m_TapToContinue );
			} else {
				m_TutorialPanel.SetActive( false );
			}
		} else {
			m_TutorialPanel.SetActive( false );
		}
		
		if( finger != null ) {
			if( stageData.m_FingerAnim != cFTUEStageData.eFingerAnim.NONE ) {
				m_FingerHolder.gameObject.SetActive( true );
				
				// Copying the marker's world position and rotation puts the finger on the target.
				// Local Z is then forced to -1500 whatever the marker's depth.
				m_FingerHolder.position = finger.transform.position;
				m_FingerHolder.rotation = finger.transform.rotation;
				
				Vector3 vPos = m_FingerHolder.localPosition;
				vPos.z = -1500;
				m_FingerHolder.localPosition = vPos;
				
				// Finger clips are indexed by the eFingerAnim value in the same way as the
				// screen-type objects.
				m_FingerAnim.clip = m_References.m_FingerAnimClips[(int)stageData.m_FingerAnim];
				m_FingerAnim.Play();
				m_FingerAnim.enabled = false;
				m_FingerAnim.enabled = true;
			} else {
				m_FingerHolder.gameObject.SetActive( false );
			}
			
		} else {
			m_FingerHolder.gameObject.SetActive( false );
		}

		m_Background.SetActive( stageData.m_Background );
	}
}

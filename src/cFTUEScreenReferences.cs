/*
 * Holds the finger animation clips and screen-type objects that the tutorial overlay indexes by
 * enum value. ResizeList makes each list exactly as long as its enum's COUNT, trimming from the
 * end or padding with nulls.
 */
using System.Collections.Generic;
using UnityEngine;

public class cFTUEScreenReferences : MonoBehaviour {
	[HeaderAttribute("Finger")]
	public List<AnimationClip> m_FingerAnimClips = new List<AnimationClip>();
	
	[HeaderAttribute("Screen")]
	public List<cFTUEScreenType> m_ScreenTypeObjects = new List<cFTUEScreenType>();
	
	public void ResizeList() {
		int maxPopUpObjects = (int)cFTUEStageData.eScreenType.COUNT;
		
		// Example: with 2 entries and a COUNT of 4, two null slots are appended. With 6 entries,
		// the last two are removed. Existing entries keep their positions.
		if (m_ScreenTypeObjects.Count > maxPopUpObjects) {
			while (m_ScreenTypeObjects.Count > maxPopUpObjects) {
				m_ScreenTypeObjects.RemoveAt(m_ScreenTypeObjects.Count - 1);
			}
		} else if (m_ScreenTypeObjects.Count < maxPopUpObjects) {
			while (m_ScreenTypeObjects.Count < maxPopUpObjects) {
				m_ScreenTypeObjects.Add(null);
			}
		}
		
		maxPopUpObjects = (int)cFTUEStageData.eFingerAnim.COUNT;
		
		if (m_FingerAnimClips.Count > maxPopUpObjects) {
			while (m_FingerAnimClips.Count > maxPopUpObjects) {
				m_FingerAnimClips.RemoveAt(m_FingerAnimClips.Count - 1);
			}
		} else if (m_FingerAnimClips.Count < maxPopUpObjects) {
			while (m_FingerAnimClips.Count < maxPopUpObjects) {
				m_FingerAnimClips.Add(null);
			}
		}
	}
}

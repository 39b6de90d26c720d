/*
 * Registers this object with the FTUE manager as the finger position for each listed stage.
 */
using UnityEngine;

public class cFTUEFinger : MonoBehaviour, IAwake {
	public cFTUEStageData[] m_FTUEStageData;

	public void OnAwake() {
		for( int i = 0, nCount = m_FTUEStageData.Length; i < nCount; ++i ) {
			Main.FTUEManager.RegisterFTUEFinger( m_FTUEStageData[i], this );
		}
	}
}

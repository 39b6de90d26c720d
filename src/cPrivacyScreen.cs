/*
 * Scales this object uniformly so that the 640x1136 base layout fits the canvas reference
 * resolution.
 */
using UnityEngine;

public class cPrivacyScreen : MonoBehaviour, IAwake
{
	Vector2 m_CanvasScale;
	Vector3 m_NewScale;
	Vector3 m_InitialResScale = new Vector3(640.0f, 1136.0f, 1);

	public void OnAwake()
	{
		Main.PrivacyScreen = this;
	}

	void Start()
	{
		// Set initial scale of the canvas
		cGetUIReferenceRes.GetReferenceResolution(ref m_CanvasScale);

		m_NewScale.x = m_CanvasScale.x / m_InitialResScale.x;
		m_NewScale.y = m_CanvasScale.y / m_InitialResScale.y;

		// Takes the smaller ratio so both axes fit; for example, 1080x1920 gives 1.6875 and about
		// 1.69, so 1.6875 is used.
		if (m_NewScale.x < m_NewScale.y)
		{
			transform.localScale = new Vector3(m_NewScale.x, m_NewScale.x, 1);
		}
		else
		{
			transform.localScale = new Vector3(m_NewScale.y, m_NewScale.y, 1);
		}
	}
}

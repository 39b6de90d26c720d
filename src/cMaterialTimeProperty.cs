using UnityEngine;

/// <summary>
/// Feeds a running time to a float property of the renderer's material, for shaders that animate
/// themselves. cDisableOnQuality switches it off when it swaps in a simpler shader.
/// </summary>
public class cMaterialTimeProperty : MonoBehaviour
{
	public string m_PropertyName = "_TimeValue";
	public float m_Speed = 1f;

	private Material m_Material;
	private int m_PropertyID;
	private float m_fTime;

	void Awake()
	{
		// The shared material, so every object using it animates in step.
		m_Material = GetComponent<Renderer>().sharedMaterial;
		m_PropertyID = Shader.PropertyToID(m_PropertyName);
	}

	void Update()
	{
		m_fTime += Time.deltaTime * m_Speed;
		m_Material.SetFloat(m_PropertyID, m_fTime);
	}
}

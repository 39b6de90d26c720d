// Stand-in for the Unity engine: Collider; no physics here, so it never touches anything.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}
}

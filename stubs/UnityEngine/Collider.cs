// Stand-in for the Unity engine: Collider and BoxCollider, as boxes that the loop's trigger step (Triggers) tests for overlap.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		/// <summary>Whether the trigger step counts it: enabled, on an active object of the scene.</summary>
		internal bool Live { get { return !m_Destroyed && m_Enabled && gameObject.activeInHierarchy && !Lifetime.IsAsset(gameObject); } }

		/// <summary>The world box it covers, or false for a collider without a shape.</summary>
		internal virtual bool WorldBox(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		/// <summary>The box's centre and size in the object's own space.</summary>
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>The box around the eight corners placed in the world (rotation and scale included).</summary>
		internal override bool WorldBox(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 half = new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) * 0.5f;
				Vector3 corner = transform.TransformPoint(center + half);
				min = Vector3.Min(min, corner);
				max = Vector3.Max(max, corner);
			}
			return true;
		}
	}
}

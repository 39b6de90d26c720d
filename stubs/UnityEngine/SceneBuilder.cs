// Stand-in for the Unity engine: loading the scene. Scenes are not written, so the host builds the scene's objects between Begin and End.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Between Begin and End, added components wait for their Awake. End leaves the serialized fields as the engine
	/// does after loading (placeholders for unassigned references), then runs Awake and OnEnable in creation order;
	/// Start follows on the first frame.
	/// </summary>
	public static class SceneBuilder
	{
		static int s_First = -1;
		static readonly List<GameObject> s_Prefabs = new List<GameObject>();

		public static void Begin()
		{
			s_First = Lifetime.s_Objects.Count;
			Lifetime.s_Suspended++;
		}

		public static void End()
		{
			List<Object> created = Lifetime.s_Objects.GetRange(s_First, Lifetime.s_Objects.Count - s_First);
			s_First = -1;
			List<Object> components = created.FindAll(o => o is Component);
			foreach (GameObject prefab in s_Prefabs)
				Placeholders.Fill(components.FindAll(c => RootOf(((Component)c).transform) == prefab.transform), prefab);
			s_Prefabs.Clear();
			Placeholders.Fill(components.FindAll(c => !Lifetime.IsAsset(((Component)c).gameObject)), null);
			Lifetime.s_Suspended--;
			if (Lifetime.s_Suspended > 0) return;
			foreach (Object o in Lifetime.s_Objects.ToArray())
				if (o is MonoBehaviour mb && !mb.m_Awoken && !mb.m_Destroyed && mb.gameObject.activeInHierarchy && !Lifetime.IsAsset(mb.gameObject))
					Lifetime.Activate(mb);
		}

		/// <summary>
		/// Makes an object made between Begin and End a prefab, as a scene's reference to a prefab asset holds: not in the
		/// scene, its scripts never run, Instantiate gives live copies; its unassigned references look only inside it.
		/// </summary>
		public static void Prefab(GameObject root)
		{
			root.m_IsAsset = true;
			s_Prefabs.Add(root);
		}

		static Transform RootOf(Transform t)
		{
			while (t.m_Parent != null) t = t.m_Parent;
			return t;
		}

		/// <summary>
		/// Unloads everything, as the engine does when the app closes: every object is destroyed (OnDisable, OnDestroy
		/// of the scripts) and the loop forgets its scripts, invokes and coroutines. A new scene can then be built.
		/// </summary>
		public static void Unload()
		{
			foreach (Object o in Lifetime.s_Objects.ToArray())
				if (o is GameObject go && go.transform.m_Parent == null) Lifetime.DestroyNow(go);
			foreach (Object o in Lifetime.s_Objects) o.m_Destroyed = true;
			Lifetime.s_Objects.Clear();
			PlayerLoop.Clear();
		}
	}
}

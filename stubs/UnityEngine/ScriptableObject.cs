// Stand-in for the Unity engine: ScriptableObject, the data assets.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			Serialized.FillNeverNull(so);
			Lifetime.Register(so);
			return so;
		}
	}
}

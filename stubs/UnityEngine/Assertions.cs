// Stand-in for the Unity engine: UnityEngine.Assertions, which a script names in a using directive (no member of it is called).
namespace UnityEngine.Assertions
{
	public static class Assert { }
}

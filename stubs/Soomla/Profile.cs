// Stand-in for Soomla Profile (social sign-in): nobody is signed in here.
using UnityEngine;

namespace Soomla.Profile
{
	public static class SoomlaProfile
	{
		public static void Initialize()
		{
			Debug.Log("SoomlaProfile: initialised; no social provider here, nobody is signed in.");
		}
	}

	/// <summary>
	/// The scene object that receives the profile's events; the game only looks for it.
	/// </summary>
	public class ProfileEvents : MonoBehaviour
	{
	}
}

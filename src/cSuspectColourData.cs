/*
 * Pairs one suspect colour, white by default, with a material, as an editor-created asset without
 * logic.
 */
using UnityEngine;


[System.Serializable]
[CreateAssetMenu(fileName = "SuspectColourData", menuName = "Scriptable Objects/Suspect Colour Data")]
public class cSuspectColourData : ScriptableObject, IRemoteAsset
{
	#region VARIABLES


	public Color m_Colour = Color.white;
	public Material m_Material;

	#endregion

	#region PROPERTIES
	#endregion

	#region FUNCTIONS
	#endregion
}

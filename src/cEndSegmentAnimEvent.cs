/*
 * Lets an animation event on the end segment tell the character controller to trigger its end.
 */
using UnityEngine;
using UnityEngine.UI;

public class cEndSegmentAnimEvent : MonoBehaviour
{
	public void TriggerCharacterEnd()
	{
		Main.CharacterController.TriggerEnd();
	}
}

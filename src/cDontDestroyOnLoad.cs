/*
 * Keeps its GameObject alive across scene loads, starting from Awake.
 */
using UnityEngine;

public class cDontDestroyOnLoad : MonoBehaviour {
	
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}
}

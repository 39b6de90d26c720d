using UnityEngine;

/// <summary>
/// Receives the trigger events that a cCollision relays; me is the object carrying the collider.
/// </summary>
public interface ICollisionListener
{
	void DoOnTriggerEnter(GameObject me, Collider other);
	void DoOnTriggerStay(GameObject me, Collider other);
	void DoOnTriggerExit(GameObject me, Collider other);
}

using UnityEngine;

public class CarCollider : MonoBehaviour {

	// Set when the tractor's run has failed; a new level and the menu clear it.
	public static bool fail;

}

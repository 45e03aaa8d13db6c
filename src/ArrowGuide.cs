using UnityEngine;

public class ArrowGuide : MonoBehaviour {

	// The park spot of the current level, which the guide arrows point the player to.
	public static Transform ParkPosition;

}

using UnityEngine;

public class SteeringWheel : MonoBehaviour {

	// The HUD steering wheel's angle, which the cabin's wheel copies (RealSteerWheel).
	public static float wheelAngle;

}

using UnityEngine;

public class RealSteerWheel : MonoBehaviour {

    public float m_wheelAngle;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_wheelAngle = SteeringWheel.wheelAngle;
        // Applies the shared steering angle as a yaw around local up every frame.
        transform.localRotation = Quaternion.AngleAxis(m_wheelAngle, Vector3.up);
    }
}

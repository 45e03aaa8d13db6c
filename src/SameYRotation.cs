using UnityEngine;

public class SameYRotation : MonoBehaviour {

    public GameObject target;

    public float targetAngle;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        targetAngle = target.transform.localEulerAngles.y;
        // Copies only the yaw, dropping the target's pitch and roll, and then copies its local
        // position.
        transform.localRotation = Quaternion.AngleAxis(targetAngle, Vector3.up);
        transform.localPosition = target.transform.localPosition;
    }
}

/*
 * Keeps a wheel mesh on the ground under its WheelCollider each frame by casting a ray down from
 * the collider's world centre.
 */
using UnityEngine;

public class RemorkControl : MonoBehaviour
{
    public WheelCollider wheelC;
    private Vector3 wheelCCenter;
    private RaycastHit hit;
    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        wheelCCenter = wheelC.transform.TransformPoint(wheelC.center);
        // Ray length is travel plus radius, so 0.1 and 0.5 give 0.6. On a miss the wheel hangs at
        // full suspension extension.
        if (Physics.Raycast(wheelCCenter, -wheelC.transform.up, out hit, wheelC.suspensionDistance + wheelC.radius))
        {
            transform.position = hit.point + wheelC.transform.up * wheelC.radius;
        }
        else
        {
            transform.position = wheelCCenter - wheelC.transform.up * wheelC.suspensionDistance;
        }
    }

    void FixedUpdate()
    {

    }
}

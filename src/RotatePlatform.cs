using UnityEngine;

public class RotatePlatform : MonoBehaviour {


	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Turns 0.4 degrees per frame, so the speed depends on frame rate.
        gameObject.transform.Rotate(Vector3.up * 0.4f);

    }
}

using UnityEngine;
using UnityEngine.UI;

public class RotateSprite : MonoBehaviour
{
    public Image loadingIcon;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Turns 10 degrees per frame around z, so the speed follows frame rate.
        loadingIcon.transform.Rotate(Vector3.forward * -10);   
    }
}

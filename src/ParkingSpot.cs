/*
 * Swaps which of two border children is visible on a parking marker, with Blue and Green each
 * showing one and hiding the other.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour
{

    public static ParkingSpot PS;

    public GameObject BlueBorder;
    public GameObject GreenBorder;
    
    // Use this for initialization
    void Start ()
    {
        // Children are bound by order: green must stay child 0 and blue child 1.
        BlueBorder = gameObject.transform.GetChild(1).gameObject;
        GreenBorder = gameObject.transform.GetChild(0).gameObject;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void Blue()
    {
        BlueBorder.gameObject.SetActive(true);
        GreenBorder.gameObject.SetActive(false);
    }

    public void Green()
    {
        GreenBorder.gameObject.SetActive(true);
        BlueBorder.gameObject.SetActive(false);
    }
}

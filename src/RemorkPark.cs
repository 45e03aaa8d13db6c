/*
 * Watches the trailer against the level's parking spot. Each frame it measures the distance from
 * the trailer centre to the spot and their yaw difference. Getting within 1.5 and 10 degrees marks
 * parking complete and turns the spot's border blue, and moving beyond 1.5 clears it and turns it
 * green.
 */
using UnityEngine;

public class RemorkPark : MonoBehaviour {

    public static RemorkPark RP;

    public GameObject MenuManagerObject;

    public bool ParkControlComplete;

    public GameObject CurrentCarObject;
    public float ParkDistance;
    public Transform CurrentParkPosition;
    public Transform RemorkCenterPosition;

    public float RomorkAngle;
    public float ParkAngle;
    public float DeltaAngle;
    public bool parking;


    // Use this for initialization
    void Awake () {

        // A second instance removes its own component, which leaves the first registered.
        if (RP != null)
            Destroy(this);
        else
            RP = this;

    }
	
	void Start ()
    {
        UpdateObjects();


    }

    void CalculateAngle()
    {
        RomorkAngle = gameObject.transform.localEulerAngles.y;
        ParkAngle = CurrentParkPosition.transform.localEulerAngles.y;
        DeltaAngle = Mathf.Abs(RomorkAngle - ParkAngle);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
         {
            MenuManagerObject.SendMessage("OpenSuccessScreen");
         }

        if (CurrentParkPosition != null)
        {

            ParkDistance = Vector3.Distance(RemorkCenterPosition.position, CurrentParkPosition.position);

            CalculateAngle();

            if (ParkDistance <= 1.5f && ParkControlComplete == false)
            {
                // The bounds of 10 and 350 accept 10 degrees either side, with the upper one
                // covering wraparound such as 355 against 5.
                if (DeltaAngle <= 10 || DeltaAngle >= 350f)
                {

                    ParkControlComplete = true;
                    GameObject.Find("ParkPosition(Clone)").SendMessage("Blue");
                    parking = true;
                }
            }

            // Only distance undoes parking, so turning the trailer while it is within 1.5 leaves
            // it marked.
            if (ParkDistance > 1.5f && ParkControlComplete == true)
            {
                ParkControlComplete = false;
                GameObject.Find("ParkPosition(Clone)").SendMessage("Green");
                parking = false;
            }
        }


    }

    public void UpdateObjects()
    {
        CurrentCarObject = GameManager.GM.CurrentCar;
        CurrentParkPosition = GameManager.GM.ParkPosition;
    }

}

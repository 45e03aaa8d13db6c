/*
 * Manages hitching a trailer to the current tractor and unhitching it. WaitMessage points the
 * trailer's hinge hook and snap position at children of the tractor held by GameManager. When a
 * trigger tagged AttachPoint is entered within the yaw tolerance, the trailer snaps to that
 * position, hides Destek and its front wheel colliders, enables the hook, zeroes suspension and
 * calls GameManager's LoadRomorkLoads. TerminateRemorkConnection, called directly or by the O key,
 * reverses the hook, Destek and button state. The connection flag drives the lift button's
 * visibility each frame.
 */
using UnityEngine;

public class RemorkConnection : MonoBehaviour
{

    public GameObject GameManagerObject;
    public GameObject tractorPrefab;
    public GameObject RemorkHook;
    public GameObject Destek;

    public GameObject ConnectionObject;
    public HingeJoint HingeJointComponent;

    public float remorkHookAngle;
    public float tractorHookAngle;

    /// <summary>
    /// This is the absolute difference of two local yaw angles, each from 0 to 360, so it ranges
    /// from 0 to under 360.
    /// </summary>
    public float deltaAngle;

    public bool connection;
    /// <summary>
    /// The first instance to wake registers itself, and a later one removes its own component.
    /// </summary>
    public static RemorkConnection RConnection;
    public AudioClip attached;

    public GameObject DetachButton;
    public GameObject LoadButton;
    public GameObject LiftButton;
    public Transform ConnectionOrigin;

    public GameObject RemorkFrontWheelColliders;

    public WheelCollider LeftWheel, RightWheel;
    // Use this for initialization


    void Awake()
    {
        if (RConnection != null)
            Destroy(this);
        else
            RConnection = this;
        
        Destek.SetActive(true);
    }

    void Start ()
    {
        RemorkHook.SetActive(false);
        Destek.SetActive(true);

        DetachButton.SetActive(false);
        LoadButton.SetActive(false);
        LiftButton.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        CalculateAngle();

        if (Input.GetKeyDown (KeyCode.O))
        {
            TerminateRemorkConnection();
        }

        // Keeps the lift button in step with the connection flag; the activeSelf checks avoid
        // calling SetActive every frame.
        if (connection == true && LiftButton.activeSelf == false)
            LiftButton.SetActive(true);
        if (connection == false && LiftButton.activeSelf == true)
            LiftButton.SetActive(false);
    }

    public void WaitMessage()
    {
        tractorPrefab = GameManager.GM.CurrentCar;
        // Relies on the tractor's hierarchy order: child 2 carries the Rigidbody the hook joins,
        // and child 3 is where the trailer snaps.
        ConnectionObject = GameManager.GM.CurrentCar.transform.GetChild(2).gameObject;
        ConnectionOrigin = GameManager.GM.CurrentCar.transform.GetChild(3).transform;
        RemorkHook.gameObject.GetComponent<HingeJoint>().connectedBody = ConnectionObject.gameObject.GetComponent<Rigidbody>();
    }



    public void TerminateRemorkConnection()
    {
        if (connection == true)
        {
            RemorkHook.SetActive(false);
            DetachButton.SetActive(false);
            LoadButton.SetActive(false);
            LiftButton.SetActive(true);
            connection = false;
            Destek.SetActive(true);
            GameManagerObject.SendMessage("CameraSelect");

            AudioSource audio = GetComponent<AudioSource>();
            audio.clip = attached;
            audio.Play();

        }
    }

    private void CalculateAngle()
    {
        remorkHookAngle = gameObject.transform.localEulerAngles.y;
        tractorHookAngle = tractorPrefab.transform.localEulerAngles.y;

        deltaAngle = Mathf.Abs(remorkHookAngle - tractorHookAngle);
    }

    public void ResetRomork()
    {
        RemorkFrontWheelColliders.SetActive(true);
    }


    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "AttachPoint" && connection == false)
        {
            CalculateAngle();
            // Yaw is accepted within 60 degrees either way, and the 300 bound catches wraparound:
            // a trailer at 355 and a tractor at 20 give 335, which is a real gap of 25.
            if (deltaAngle <= 60f || deltaAngle >= 300f)
            {
                LiftButton.SetActive(true);
                gameObject.transform.position = ConnectionOrigin.transform.position;
                RemorkFrontWheelColliders.SetActive(false);
                connection = true;
                Destroy(GameManager.GM.remorkArrowPrefab);
                Destek.SetActive(false);
                GameManagerObject.SendMessage("CameraSelect");
                RemorkHook.SetActive(true);

                AudioSource audio = GetComponent<AudioSource>();
                audio.clip = attached;
                audio.Play();

                DecreaseSuspension();
                GameManager.GM.LoadRomorkLoads();

            }


        }
    }

    public void IncreaseSuspension()
    {
        // Restores 0.1 of suspension travel to both wheels; DecreaseSuspension zeroes it while
        // hitched.
        LeftWheel.suspensionDistance = 0.1f;
        RightWheel.suspensionDistance = 0.1f;
    }

    public void DecreaseSuspension()
    {
        LeftWheel.suspensionDistance = 0f;
        RightWheel.suspensionDistance = 0f;
    }
}

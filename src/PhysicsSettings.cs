/*
 * Ties a set of UI sliders to the car's Rigidbody: every frame each slider's value is echoed into
 * its text label, and SaveSettings copies the mass, drag and angular drag sliders onto the body.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhysicsSettings : MonoBehaviour
{

    public GameObject car;
    public Rigidbody rb;

    public Slider slider_Mass;
    public Slider slider_Drag;
    public Slider slider_AngularDrag;
    public Slider slider_massX;
    public Slider slider_massY;
    public Slider slider_massZ;

    public Text txt_Mass;
    public Text txt_Drag;
    public Text txt_AngularDrag;
    public Text txt_MassX;
    public Text txt_MassY;
    public Text txt_MassZ;


    // Use this for initialization
    void Start () {
        rb = car.GetComponent<Rigidbody>();
       
    }
	
	// Update is called once per frame
	void Update () {
        // Formats differ per label: mass as a whole number, the drag values to two decimals, and
        // the mass X, Y and Z sliders to one.
        txt_Mass.text = slider_Mass.value.ToString("0");
        txt_Drag.text = slider_Drag.value.ToString("0.00");
        txt_AngularDrag.text = slider_AngularDrag.value.ToString("0.00");
        txt_MassX.text = slider_massX.value.ToString("0.0");
        txt_MassY.text = slider_massY.value.ToString("0.0");
        txt_MassZ.text = slider_massZ.value.ToString("0.0");
    }

    public void SaveSettings()
    {
        
        rb.mass = slider_Mass.value;
        rb.drag = slider_Drag.value;
        rb.angularDrag = slider_AngularDrag.value;
    }

    public void DefaultSettings()
    {
        // Setting the slider values alone changes only the UI; the SaveSettings call then pushes
        // them to the Rigidbody.
        slider_Mass.value = 1300;
        slider_Drag.value = 0.1f;
        slider_AngularDrag.value = 0.05f;
        SaveSettings();
        
    }
}

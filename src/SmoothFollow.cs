/*
 * Drives a chase camera. FixedUpdate damps the camera's yaw and height toward the target, places
 * it distance behind the target along the damped yaw, then looks at it. The public preset methods
 * pick the target and then set distance, height and damping. Most do this through TargetUpdate,
 * which chooses the tractor by GameManager's model index and restores the perspective HUD view.
 * MapView toggles an orthographic overhead view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SmoothFollow : MonoBehaviour
{

    public static SmoothFollow SF;
    public Transform target;
    public Transform Tractor1;
    public Transform Tractor2;
    public Transform Tractor1RomorkFollowPoint;
    public Transform Tractor2RomorkFollowPoint;
    public Transform TerrainOrigin;
    public bool map;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public GameObject[] Gizmos;

    public GameObject ControlHUDS;

    void Awake()
    {
        if (SF != null)
            Destroy(this);
        else
            SF = this;
    }


    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void FixedUpdate()
    {

        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // Time.deltaTime here is the fixed step. At 0.02 s a damping of 2 moves 4% of the
        // remaining gap per step, while 100 gives t = 2, which Lerp clamps to 1, so the height
        // snaps.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = target.position;
        // Only yaw is damped along the offset; height is then overwritten with the separately
        // damped value.
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);

    }

    public void TargetUpdate()
    {

        gameObject.GetComponent<Camera>().orthographic = false;

        ControlHUDS.SetActive(true);

        for (int i = 0; i < Gizmos.Length; i++)
        {
            Gizmos[i].SetActive(false);
        }

        // Any index other than 0 follows Tractor2.
        if (GameManager.GM.CarModelIndex == 0)
        {
            target = Tractor1;
        }
        else
        {
            target = Tractor2;
        }
    }

    public void TractorCamera()
    {
        TargetUpdate();
        distance = 10f;
        height = 3.7f;
        heightDamping = 2.0f;
        rotationDamping = 3.0f;
    }

    public void TractorConnectedCamera()
    {
        TargetUpdate();
        distance = 20;
        height = 27f;
        heightDamping = 2.0f;
        rotationDamping = 3.0f;
    }

    public void MapView()
    {
        map = !map;
        
        // map flips on each call. Turning it off goes through TractorCamera, whose TargetUpdate
        // restores perspective and the HUD and hides the gizmos.
        if (map == true)
        {
            ControlHUDS.SetActive(false);
            gameObject.GetComponent<Camera>().orthographic = true;
            // With distance 0 and height 390 the camera sits straight above TerrainOrigin, and an
            // orthographicSize of 250 shows 500 units vertically.
            gameObject.GetComponent<Camera>().orthographicSize = 250f;
            for (int i = 0; i < Gizmos.Length; i++)
            {
                Gizmos[i].SetActive(true);
            }
            target = TerrainOrigin;
            distance = 0;
            height = 390f;
            heightDamping = 2.0f;
            rotationDamping = 3.0f;
        }
        else
            TractorCamera();
    }

    public void InsideCamera()
    {
        if (GameManager.GM.CarModelIndex == 0)
        {
            TargetUpdate();
            distance = 1.60f;
            height = 0.5f;
            heightDamping = 100f;
            rotationDamping = 3.0f;
        }
        else
        {
            TargetUpdate();
            distance = 1.46f;
            height = 0.71f;
            heightDamping = 100f;
            rotationDamping = 3.0f;
        }
    }

    public void LongCamera()
    {
        TargetUpdate();
        distance = 19f;
        height = 16f;
        heightDamping = 2.0f;
        rotationDamping = 3.0f;
    }

    public void TopCamera()
    {
            distance = 4f;
            height = 25f;
            heightDamping = 2.0f;
            rotationDamping = 3.0f;
            // When hitched, the target becomes the trailer follow point of the current model,
            // skipping TargetUpdate; only indices 0 and 1 pick a point.
            if (RemorkConnection.RConnection.connection == true)
            {
                if (GameManager.GM.CarModelIndex == 0)
                {
                    target = Tractor1RomorkFollowPoint;
                }
                if (GameManager.GM.CarModelIndex == 1)
                {
                    target = Tractor2RomorkFollowPoint;
                }

            }
            else
                TargetUpdate();

    }
}

using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    public GameObject cameraToLookAt;

    // Use this for initialization
    void Start()
    {
        cameraToLookAt = GameObject.Find("FPSCamera");
    }

    // Update is called once per frame
    void Update()
    {
        // Zeroing x and z keeps only the height offset, so the sprite looks at the camera's point
        // at its own height: it turns about its vertical axis toward the camera and never tilts.
        Vector3 v = cameraToLookAt.transform.position - transform.position;
        v.x = v.z = 0.0f;
        transform.LookAt(cameraToLookAt.transform.position - v);
    }
}

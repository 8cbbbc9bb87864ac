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
        // Zeroing x and y keeps only the depth offset, so the sprite turns about its vertical axis
        // toward the camera and never tilts.
        Vector3 v = cameraToLookAt.transform.position - transform.position;
        v.x = v.y = 0.0f;
        transform.LookAt(cameraToLookAt.transform.position - v);
    }
}

using UnityEngine;

public class Billboard : MonoBehaviour
{
    private Transform myTransform;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Copying the camera's forward with y zeroed keeps the sprite upright and parallel to the
        // view plane; a camera looking straight down gives a zero vector.
        Vector3 lookDirection = Camera.main.transform.forward;
        lookDirection.y = 0;
        myTransform.rotation = Quaternion.LookRotation(lookDirection);
    }
}

using UnityEngine;

/// <summary>
/// Moves the camera's x along a spline according to how far its z is between bottom and top.
/// </summary>
public class CameraPathFollow : MonoBehaviour
{
    public BezierSpline spline;
    public Transform cam;
    public Transform top, bottom;

    private float diff, progress;

    void Start()
    {
        // The spline length per unit of z; GetPoint itself takes the 0 to 1 z fraction.
        diff = spline.GetLength() / (top.position.z - bottom.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        progress = Mathf.InverseLerp(bottom.position.z, top.position.z, cam.position.z);
        Vector3 newPos = spline.GetPoint(progress);
        newPos.y = cam.position.y;
        newPos.z = cam.position.z;
        cam.position = newPos;
    }
}

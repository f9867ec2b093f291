/*
 * Each LateUpdate keeps the camera at its starting height above a ramp running from start to end
 * along z, holding the end heights outside that z range. Only y changes; x and z are left as they
 * are.
 */
using UnityEngine;

public class CameraLift : MonoBehaviour
{
    public Camera cam;
    public Transform start, end;

    private Transform cameraT;
    private float offsetY, dist;
    private Vector3 newPos;

    void Start()
    {
        cameraT = cam.transform;
        // This is the camera's height above start, which is kept above whichever ramp height
        // applies.
        offsetY = cameraT.position.y - start.position.y;
        dist = end.position.z - start.position.z;
        newPos = cameraT.position;
    }

    void LateUpdate()
    {
        if (cameraT.position.z > end.position.z)
        {
            newPos.Set(cameraT.position.x, offsetY + end.position.y, cameraT.position.z);
            cameraT.position = newPos;
        }
        else if (cameraT.position.z < start.position.z)
        {
            newPos.Set(cameraT.position.x, offsetY + start.position.y, cameraT.position.z);
            cameraT.position = newPos;
        }
        else
        {
            // With start (y 0, z 0), end (y 10, z 20) and offsetY 2, a camera at z 5 gets a
            // fraction of 0.25, a ramp y of 2.5 and a camera y of 4.5.
            newPos.Set(cameraT.position.x, offsetY + Vector3.Lerp(start.position, end.position, (cameraT.position.z - start.position.z) / dist).y, cameraT.position.z);
            cameraT.position = newPos;
        }
    }
}

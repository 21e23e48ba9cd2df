using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the target; the offset is not rotated.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        transform.position = target.transform.position + offset;
    }
}

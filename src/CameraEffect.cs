/*
 * Shifts the main camera by offset when the player enters, alternating the sign each time; check
 * blocks repeat shifts until something exits.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{
    GameObject camera;
    public int reverse = 1;
    bool check;
    public Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        camera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !check)
        {
            camera.transform.position = new Vector3(camera.transform.position.x + offset.x * reverse, camera.transform.position.y + offset.y * reverse,camera.transform.position.z + offset.z * reverse);
            // For example, offset (0,5,0) raises the camera 5 units on one pass and lowers it 5 on
            // the next.
            reverse = -reverse;
            check = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        check = false;
    }
}

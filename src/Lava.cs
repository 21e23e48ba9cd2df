/*
 * Lava trigger. The player returns to the last checkpoint, while a Brown-tagged object is frozen,
 * loses its box collider, and the assigned collider is enabled.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    public BoxCollider box;
    void OnTriggerEnter(Collider other)
    {
        //Change place function
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<PlayerController>().ResetPosition();
        }
        if(other.gameObject.tag == "Brown")
        {
            other.attachedRigidbody.useGravity = false;
            other.attachedRigidbody.velocity = new Vector3(0f, 0f, 0f);
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            box.enabled = true;
        }
    }
}

/*
 * Trigger that moves the player to a fixed target position and sets the footstep sound set for
 * that destination.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{

    public Vector3 targetPosition;
    public int tipoPasos;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.position = targetPosition;
            other.gameObject.GetComponent<PlayerController>().ChangeFootsTrack(tipoPasos);
        }
    }
}

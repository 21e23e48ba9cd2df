/*
 * Trigger that saves the player's position as the respawn point when entered.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            
            other.gameObject.GetComponent<PlayerController>().CheckPoint();
        }
    }
}

/*
 * Trigger zone for the object tagged Player. On entry it can switch the player's footstep sound
 * set, and it can also ask the player to change the ambient track.
 */
using UnityEngine;

public class AmbientChange : MonoBehaviour
{
    public bool changeFootsTracks;
    public int footsTrack;

    public bool changeAmbient;
    public int ambientTrack;
    /// <summary>
    /// This is the colour count the player must have reached for the ambient track to play. It is
    /// passed on to Ambiente.ChangeTrack.
    /// </summary>
    public int nColours;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (changeFootsTracks)
                other.gameObject.GetComponent<PlayerController>().ChangeFootsTrack(footsTrack);
            if (changeAmbient)
                other.gameObject.GetComponent<PlayerController>().ChangeAmbientSound(ambientTrack, nColours);
        }
    }
}

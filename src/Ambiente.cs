/*
 * Plays the ambient track that trigger zones choose, through a Krilloud audio source, gated by how
 * many colours the player has collected.
 */
using UnityEngine;
using KrillAudio.Krilloud;


public class Ambiente : MonoBehaviour
{
    KLAudioSource kl;
    public PlayerController pc;
    // Start is called before the first frame update
    void Start()
    {
        kl = GetComponent<KLAudioSource>();
    }

    public void ChangeTrack(int n,int ncolors)
    {
        // For example, ncolors 2 while the player holds 1 stops the ambient sound instead of
        // switching it.
        if(ncolors <= pc.GetNumColors())
        {
            kl.Stop();
            kl.SetIntVar("selector",n);
            kl.Play();
        }
        else
        {
            kl.Stop();
        }
    }

    public void Stop()
    {
        kl.Stop();
    }
}

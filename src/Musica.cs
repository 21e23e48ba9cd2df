/*
 * Background music player. It starts the track at index, and each NextTrack call stops it and
 * plays the next one.
 */
using UnityEngine;
using KrillAudio.Krilloud;
public class Musica : MonoBehaviour
{
    public int index;
    
    KLAudioSource kl;
    // Start is called before the first frame update
    void Start()
    {
        kl = GetComponent<KLAudioSource>();
        kl.SetIntVar("selector",index);
        kl.Play();
    }

    public void NextTrack()
    {
        kl.Stop();
        // PlayerController calls this once per colour unlocked.
        index++;
        kl.SetIntVar("selector" ,index);
        kl.Play();
    }
}

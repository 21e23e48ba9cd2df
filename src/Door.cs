/*
 * Door that, once coloured and touched by anything, opens its animation, enables the linked
 * teleport and plays a sound. It then removes this component so it acts only once.
 */
using UnityEngine;
using KrillAudio.Krilloud;

public class Door : MonoBehaviour
{
    Animator anim;
    ObjectController oc;
    public GameObject teleport;
    KLAudioSource kl;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        oc = GetComponent<ObjectController>();
        kl = GetComponent<KLAudioSource>();
    }

    void OnCollisionStay(Collision collision)
    {
        if(oc.isColored)
        {
            anim.SetBool("Open", true);
            teleport.SetActive(true);
            kl.Play();
            Destroy(this);
        }
    }
}

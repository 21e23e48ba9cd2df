/*
 * Pushable box that stays kinematic until it has been coloured and touched. It then becomes a
 * physics body and plays a sliding sound while it moves.
 */
using UnityEngine;
using KrillAudio.Krilloud;

public class Box : MonoBehaviour
{
    public bool move;
    Rigidbody rb;
    ObjectController oc;
    bool isColored;
    bool check;
    BoxCollider bc;
    KLAudioSource kl;
    /// <summary>
    /// Starts at 1 so the first movement plays the sound at once. After that the sound restarts at
    /// most once per second, because Time.deltaTime in FixedUpdate is the fixed step.
    /// </summary>
    float counter = 1f;
    public float velocidad;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        oc = GetComponent<ObjectController>();
        bc = GetComponent<BoxCollider>();
        kl = GetComponent<KLAudioSource>();
    }

    void FixedUpdate()
    {
        counter += Time.deltaTime;
        if (move && isColored)
        {
            // Once released, the box is not made kinematic again anywhere in this script.
            rb.isKinematic = false;
        }
        if (rb.velocity.magnitude > 0f)
        {
            if (counter >= 1f)
            {
                counter = 0f;
                kl.SetIntVar("selector", 0);
                kl.Play();
            }
        }
        else
        {
            // Any physics step with zero velocity cuts the sound.
            kl.Stop();
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (isColored)
            move = true;
    }

    void OnCollisionStay(Collision collision)
    {
        // check latches after the first coloured contact, so the ObjectController is polled only
        // until the box is found coloured.
        if(!check)
        {
            // A box without an ObjectController stays uncoloured and never becomes non-kinematic.
            if (oc)
                isColored = oc.isColored;
            if (isColored)
            {
                move = true;
                check = true;
            }
        }
        
        
    }

    void OnCollisionExit(Collision collision)
    {
        if (isColored)
            move = false;
    }
}

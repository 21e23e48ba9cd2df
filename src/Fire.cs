/*
 * Fire that lights when the player's action zone touches it while red is selected. Its isColored
 * flag is read by Balloon and Plant.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    Animator anim;
    public bool isColored;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        isColored = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Action" && !isColored && col.gameObject.GetComponentInParent<PlayerController>().GetSelectedColor() == MyColor.Red)
        {
            isColored = true;
            anim.SetBool("Fire", true);
        }
    }
}

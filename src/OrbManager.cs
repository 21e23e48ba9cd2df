/*
 * Colour orb pickup. On its first collision with the player it grants one more colour, colours
 * every automatic object of the newly unlocked colour, reveals that colour in the radial menu and
 * destroys itself. The colour is picked by the player's new colour count, so orbs unlock colours
 * in the order brown, blue, red, green, gray, yellow.
 */
using UnityEngine;

public class OrbManager : MonoBehaviour
{
    public RadialMenu rm;
    bool check;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnCollisionEnter(Collision collision)
    {

        // check stops a second collision from granting another colour before the deferred Destroy
        // takes effect.
        if (!check && collision.gameObject.tag == "Player")
        {
            check = true;
            collision.gameObject.GetComponentInParent<PlayerController>().AddColor();
            // This must run after AddColor, which raises the count read here; going from 2 to 3
            // colours selects the red group. At the cap of six the count stays 6 and the yellow
            // group is processed again.
            SetAutomaticColors(collision.gameObject.GetComponentInParent<PlayerController>().GetNumColors());
            rm.NewColor();

        }
    }

    void SetAutomaticColors(int numColors)
    {
        switch (numColors)
        {
            case 1:
                GameObject[] brownGroup = GameObject.FindGameObjectsWithTag("Brown");
                foreach (GameObject g in brownGroup)
                    g.GetComponent<ObjectController>().ChangeColorAutomatically(MyColor.Brown);
                break;
            case 2:
                GameObject[] blueGroup = GameObject.FindGameObjectsWithTag("Blue");
                foreach (GameObject g in blueGroup)
                    g.GetComponent<ObjectController>().ChangeColorAutomatically(MyColor.Blue);
                break;
            case 3:
                GameObject[] redGroup = GameObject.FindGameObjectsWithTag("Red");
                foreach (GameObject g in redGroup)
                {
                    // Only in the red group are tagged objects without an ObjectController
                    // skipped.
                    if (g.GetComponent<ObjectController>() != null)
                        g.GetComponent<ObjectController>().ChangeColorAutomatically(MyColor.Red);
                }
                break;
            case 4:
                GameObject[] greenGroup = GameObject.FindGameObjectsWithTag("Green");
                foreach (GameObject g in greenGroup)
                    g.GetComponent<ObjectController>().ChangeColorAutomatically(MyColor.Green);
                break;
            case 5:
                GameObject[] grayGroup = GameObject.FindGameObjectsWithTag("Gray");
                foreach (GameObject g in grayGroup)
                    g.GetComponent<ObjectController>().ChangeColorAutomatically(MyColor.Gray);
                break;
            case 6:
                GameObject[] yellowGroup = GameObject.FindGameObjectsWithTag("Yellow");
                foreach (GameObject g in yellowGroup)
                    g.GetComponent<ObjectController>().ChangeColorAutomatically(MyColor.Yellow);
                break;
            default:
                break;
        }
        // The orb is destroyed for any count, including counts outside 1 to 6.
        Destroy(gameObject);
    }
}

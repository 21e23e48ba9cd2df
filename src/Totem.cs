/*
 * Three-part totem painted in a fixed order: blue for the first part, then red for the second,
 * then brown for the third. Start saves each part's real materials and shows the uncolored set
 * instead. Each action-zone hit with the correct next colour restores one part. Completing the
 * third part plays the particle system, reveals the orb and destroys the totem object.
 */
using UnityEngine;

public class Totem : MonoBehaviour
{
    public GameObject firstPart;
    public GameObject secondPart;
    public GameObject thirdPart;
    public Material[] uncolored;
    public GameObject orb;

    bool firstComplete = false;
    bool secondComplete = false;
    bool thirdComplete = false;

    Material[] firstMaterial;
    Material[] secondMaterial;
    Material[] thirdMaterial;
    GameObject player;
    public ParticleSystem totemSystem;

    public GameObject prefab;
    // Start is called before the first frame update
    void Start()
    {
        // The materials are saved before the swap below, because they are restored from these
        // arrays later.
        firstMaterial = firstPart.GetComponent<MeshRenderer>().materials;
        secondMaterial = secondPart.GetComponent<MeshRenderer>().materials;
        thirdMaterial = thirdPart.GetComponent<MeshRenderer>().materials;

        firstPart.GetComponent<MeshRenderer>().materials = uncolored;
        secondPart.GetComponent<MeshRenderer>().materials = uncolored;
        thirdPart.GetComponent<MeshRenderer>().materials = uncolored;

        player = GameObject.FindGameObjectWithTag("Player");
        orb.SetActive(false);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Action")
        {
            // Blue is checked first and repaints part one every time, so repeating blue changes
            // nothing. Red or brown chosen out of order does nothing.
            if (player.GetComponent<PlayerController>().GetSelectedColor() == MyColor.Blue)
            {
                firstPart.GetComponent<MeshRenderer>().materials = firstMaterial;
                firstComplete = true;
            }
            else if(player.GetComponent<PlayerController>().GetSelectedColor() == MyColor.Red && firstComplete)
            {
                secondPart.GetComponent<MeshRenderer>().materials = secondMaterial;
                secondComplete = true;
            }
            else if(player.GetComponent<PlayerController>().GetSelectedColor() == MyColor.Brown && secondComplete)
            {
                thirdPart.GetComponent<MeshRenderer>().materials = thirdMaterial;
                thirdComplete = true;
                totemSystem.Play();
                orb.SetActive(true);
                // Destroying this object also destroys its children, so the orb has to sit outside
                // the totem's hierarchy to stay visible.
                Destroy(this.gameObject);
            }
        }
    }
}

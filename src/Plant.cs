/*
 * Removes the plant about 1.2 seconds after the action zone hits it, but only while the plant, the
 * linked fire and the linked ground are all coloured.
 */
using UnityEngine;

public class Plant : MonoBehaviour
{
    ObjectController oc;
    public GameObject fire;
    public GameObject ground;
    bool destroyed;
    float counter;
    // Start is called before the first frame update
    void Start()
    {
        oc = GetComponent<ObjectController>();
        destroyed = false;
    }

    public void DestroyPlant()
    {
        // This destroys the parent object, so the plant has to sit under one.
        Destroy(transform.parent.gameObject);
    }
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Action" && oc.isColored && fire.GetComponent<Fire>().isColored && ground.GetComponent<ObjectController>().isColored)
        {
            destroyed = true;
            Invoke("DestroyPlant", 1.2f);
        }
    }
}

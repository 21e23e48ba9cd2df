using UnityEngine;

/// <summary>
/// Bridge that plays its Active animation once coloured, then removes this component.
/// </summary>
public class Puente : MonoBehaviour
{
    bool isColored;
    ObjectController oc;
    // Start is called before the first frame update
    void Start()
    {
        oc = GetComponent<ObjectController>();
    }

    // Update is called once per frame
    void Update()
    {
        isColored = oc.isColored;
        if (isColored)
        {
            GetComponent<Animator>().SetTrigger("Active");
            // Removing the component fires the trigger only once.
            Destroy(this);
        }
            
    }
}

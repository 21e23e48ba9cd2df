/*
 * Paintable object that starts with the uncolored material on every slot and switches to its
 * colored materials when hit with the colour matching its tag. The player's action zone triggers a
 * paint attempt with the selected colour. OrbManager can also colour objects with
 * automaticColoring set when that colour is unlocked. Other puzzle scripts read isColored as the
 * object's solved flag.
 */
using UnityEngine;
using KrillAudio.Krilloud;
public class ObjectController : MonoBehaviour
{
    public Material[] colored;
    public bool isColored;
    public Material uncolored;
    Material[] uncoloredMaterials;
    public bool automaticColoring;
    Material[] materials;
    MeshRenderer renderer;

    /// <summary>
    /// Set from the tag in Start; with any other tag the inspector value is kept.
    /// </summary>
    public MyColor objectColor;
    // Start is called before the first frame update
    void Start()
    {
        renderer = GetComponent<MeshRenderer>();
        // Reset here, so an inspector tick on isColored is overridden and the branch below picks
        // the uncoloured set.
        isColored = false;
        switch (this.gameObject.tag)
        {
            case "Brown":
                objectColor = MyColor.Brown;
                break;
            case "Blue":
                objectColor = MyColor.Blue;
                break;
            case "Red":
                objectColor = MyColor.Red;
                break;
            case "Green":
                objectColor = MyColor.Green;
                break;
            case "Gray":
                objectColor = MyColor.Gray;
                break;
            case "Yellow":
                objectColor = MyColor.Yellow;
                break;
            default:
                break;
        }
        // One copy of the uncolored material per existing slot, so meshes with several materials
        // are fully covered.
        uncoloredMaterials = new Material[renderer.materials.Length];
        for(int i = 0; i < renderer.materials.Length; i++)
        {
            uncoloredMaterials[i] = uncolored;
        }
        if (isColored)
            renderer.materials = colored;
        else
            renderer.materials = uncoloredMaterials;

    }

    public void ChangeColor(MyColor col)
    {
        // A wrong colour leaves the flag as it was, and this method never clears it, so colouring
        // sticks.
        if (col == objectColor)
            isColored = true;
        if (isColored)
            renderer.materials = colored;
        else
            renderer.materials = uncoloredMaterials;
    }

    public void ChangeColorAutomatically(MyColor col)
    {
        if(automaticColoring && col == objectColor)
        {
            ChangeColor(col);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // The player needs at least one colour, and already coloured objects ignore further hits.
        if (col.gameObject.tag == "Action" && !isColored && col.gameObject.GetComponentInParent<PlayerController>().GetNumColors() > 0)
            ChangeColor(col.gameObject.GetComponentInParent<PlayerController>().GetSelectedColor());
    }
}

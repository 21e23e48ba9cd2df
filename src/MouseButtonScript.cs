/*
 * Switches the cursor to exitTexture while hovering an object tagged clickTag, and back to
 * defaultTexture on leaving any object with this script.
 */
using UnityEngine;

public class MouseButtonScript : MonoBehaviour
{
    public Vector2 NotSpot = Vector2.zero;
    public Texture2D defaultTexture;
    public Texture2D pickTexture;
    public Texture2D exitTexture;
    public CursorMode curMode;

    void OnMouseEnter()
    {
        if (this.gameObject.tag == "clickTag")
            Cursor.SetCursor(exitTexture, NotSpot, curMode);
        
    }
    void OnMouseExit()
    {
        Cursor.SetCursor(defaultTexture, NotSpot, curMode);
    }
}

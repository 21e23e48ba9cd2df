using System.Collections.Generic;
using UnityEngine;
using UI=UnityEngine.UI;


/// <summary>
/// One radial slot: the shown image, its colour sprite and the highlight icon.
/// </summary>
[System.Serializable]
public class MenuButton
{
    public string name;
    public UI.Image imagen;
    public Sprite sprite;
    public GameObject selecIcon;
}
/// <summary>
/// Six-sector radial colour picker, driven by the mouse angle around the screen centre.
/// </summary>
public class RadialMenu : MonoBehaviour
{
    Vector2 toVector2M;
    int selectMenuItem;
    int oldMenuItem;
    public List<MenuButton> buttons = new List<MenuButton>();
    public Sprite blankImage;
    Vector2 fromVector2M = new Vector2(0.5f, 1f);
    Vector2 center = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// The inspector should start this at 0; each orb calls NewColor, which indexes buttons by this
    /// value.
    /// </summary>
    public int numOfColors = 6;
    
    void Start()
    {
       
        //Inicializamos la lista de botones en el menu
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].imagen.sprite = blankImage;
            buttons[i].selecIcon.SetActive(false);
        }
        selectMenuItem = 0;
        oldMenuItem = 0;
        buttons[selectMenuItem].selecIcon.SetActive(true);
        buttons[selectMenuItem].imagen.sprite = buttons[selectMenuItem].sprite;
        // The object hides itself after setup and is shown by PlayerController.
        gameObject.SetActive(false);
    }
    void Update()
    {
        GetCurrentMenuItem();
    }

    public void GetCurrentMenuItem()
    {
        //Se calcula la posicion del raton "0" a "1", el cual normalizaremos mediante el width y height de la pantalla
        toVector2M = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
        //Calculo (atan2) del angulo en el que se encuentra el raton dividido en 6 partes (uno para cada color/boton)
        float ang = Mathf.Atan2(fromVector2M.y - center.y, fromVector2M.x - center.x) - Mathf.Atan2(toVector2M.y - center.y, toVector2M.x - center.x);
        ang = ang * Mathf.Rad2Deg;
        if (ang < 0f)
        {
            ang += 360f;
        }

        // Each slot covers 60 degrees, with slot 0 centred at the top (330 to 30).
        if (ang >= 330 || ang < 30)
            selectMenuItem = 0;
        if (ang >= 30 && ang < 90)
            selectMenuItem = 1;
        if (ang >= 90 && ang < 150)
            selectMenuItem = 2;
        if (ang >= 150 && ang < 210)
            selectMenuItem = 3;
        if (ang >= 210 && ang < 270)
            selectMenuItem = 4;
        if (ang >= 270 && ang < 330)
            selectMenuItem = 5;

        // Clamps to unlocked slots; with 2 colours any sector past slot 1 selects 1.
        if (selectMenuItem >= numOfColors)
            selectMenuItem = numOfColors - 1;

        //Check de si el seleccionado es el mismo que en el frame pasado para evitar que se active y desactive los iconos
        if (selectMenuItem != oldMenuItem)
        {
            buttons[oldMenuItem].selecIcon.SetActive(false);
            oldMenuItem = selectMenuItem;
            buttons[selectMenuItem].selecIcon.SetActive(true);
        }
    }

    //Devuelve la opcion selecciona
    public int GetSelectedOption()
    {
        return selectMenuItem;
    }

    public void NewColor()
    {
        // Reveals the next slot's sprite; buttons needs more entries than numOfColors or this
        // throws.
        buttons[numOfColors].imagen.sprite = buttons[numOfColors].sprite;

        numOfColors += 1;
    }


}

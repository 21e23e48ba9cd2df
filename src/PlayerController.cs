/*
 * Player controller that reads movement and button input each frame, moves the rigidbody in
 * FixedUpdate, and briefly enables a box-shaped action zone in front of the player for painting.
 * It counts the unlocked colours, up to six. It reads the chosen colour from the radial menu when
 * the menu button is released. Footstep, brush, unlock and music sounds play through Krilloud
 * sources. Other scripts call its public methods for colour queries, footstep and ambient changes,
 * and checkpoint respawns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using KrillAudio.Krilloud;

public class PlayerController : MonoBehaviour
{

    public string horizontalAxis;
    public string verticalAxis;
    public KeyCode fireKey = KeyCode.Mouse0;
    public KeyCode menuKey = KeyCode.Mouse1;
    float h;
    float v;
    public float speed;
    Rigidbody rb;

    bool move;
    public BoxCollider actionZone;
    public GameObject radialMenu;
    /// <summary>
    /// Radial menu index, 0 to 5, which GetSelectedColor maps to a colour. It stays 0, which is
    /// brown, until the menu is first released.
    /// </summary>
    int selectedOption;
    int numColors;
    Vector3 direction;
    KLAudioSource kl;
    public KLAudioSource klPasos;
    public KLAudioSource brochazo;
    public Musica musica;
    public Ambiente ambiente;
    /// <summary>
    /// Starts at 1 so the first step sound plays at once. After that, footsteps repeat at most
    /// every 0.25 s while moving.
    /// </summary>
    float counter = 1f;
    /// <summary>
    /// Selector value for the footstep source; trigger zones and teleports change it.
    /// </summary>
    int tipoPasos = 2;
    Animator animator;
    bool sentIzq;
    /// <summary>
    /// Stays the zero vector until the first CheckPoint call, so a reset before any checkpoint
    /// moves the player to the origin.
    /// </summary>
    private Vector3 checkPoint;
    // Start is called before the first frame update
    void Start()
    {
        numColors = 0;
        rb = GetComponent<Rigidbody>();
        kl = GetComponent<KLAudioSource>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        counter += Time.deltaTime;
        // Raw axes give unsmoothed values, so key presses switch movement on and off at once.
        h = Input.GetAxisRaw(horizontalAxis);
        v = Input.GetAxisRaw(verticalAxis);
        if(h != 0 || v != 0)
        {
            //flip del sprite en caso de ir a la izquierda
            if (h < 0)
            {
                sentIzq = true;
            }
            else
                sentIzq = false;
            if (sentIzq)
                GetComponent<SpriteRenderer>().flipX = true;
            else
                GetComponent<SpriteRenderer>().flipX = false;
            // direction is not normalised, so diagonal input (1,0,1) moves about 1.41 times as
            // fast as straight input and puts the action zone 1.41 units away.
            direction = new Vector3(h, 0f, v);
            //Se coloca la zona de accion del jugador (BoxCollider) por delante del jugador
            actionZone.transform.position = transform.position + direction;

            move = true;
        }
        else
        {
            move = false;
        }

        if (Input.GetKeyDown(fireKey))
        {
            actionZone.enabled = true;
            // The zone stays enabled for 0.1 s per press, and scripts that react in OnTriggerEnter
            // see one entry from it.
            Invoke("DisabledActionZone", 0.1f);
            animator.SetTrigger("Golpe");
            brochazo.Play();
        }
        // The colour menu only opens once at least one colour is unlocked.
        if (numColors != 0)
        {
            if (Input.GetKeyDown(menuKey))
            {
                radialMenu.SetActive(true);

            }
            if (Input.GetKeyUp(menuKey))
            {
                // The option is read before the menu is hidden, while RadialMenu still holds the
                // last hovered sector.
                selectedOption = radialMenu.GetComponent<RadialMenu>().GetSelectedOption();

                radialMenu.SetActive(false);
                MostrarOpcion();
            }
        }
        if(move)
        {
            animator.SetBool("Correr", true);
            if (counter >= 0.25f)
            {
                counter = 0f;
                klPasos.SetIntVar("selector", tipoPasos);
                klPasos.Play();
            }
        }
        else
        {
            animator.SetBool("Correr", false);
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    /// <summary>
    /// Maps the menu index to a colour; any index outside 0 to 5 falls back to Brown.
    /// </summary>
    public MyColor GetSelectedColor()
    {
        MyColor mc = MyColor.Brown;

        switch (selectedOption)
        {
            case 0:
                mc = MyColor.Brown;
                break;
            case 1:
                mc = MyColor.Blue;
                break;
            case 2:
                mc = MyColor.Red;
                break;
            case 3:
                mc = MyColor.Green;
                break;
            case 4:
                mc = MyColor.Gray;
                break;
            case 5:
                mc = MyColor.Yellow;
                break;
            default:
                break;
        }
        return mc;
    }

    /// <summary>
    /// Only logs the chosen colour to the console.
    /// </summary>
    void MostrarOpcion()
    {
        switch (selectedOption)
        {
            case 0:
                Debug.Log("Has seleccionado el marron");
                break;
            case 1:
                Debug.Log("Has seleccionado el azul");
                break;
            case 2:
                Debug.Log("Has seleccionado el rojo");
                break;
            case 3:
                Debug.Log("Has seleccionado el verde");
                break;
            case 4:
                Debug.Log("Has seleccionado el gris");
                break;
            case 5:
                Debug.Log("Has seleccionado el amarillo");
                break;
            default:
                break;
        }
    }
    void FixedUpdate()
    {
        // Moving through MovePosition in FixedUpdate goes through physics. For example, speed 5
        // with a 0.02 s step moves 0.1 units per step.
        if (move)
            rb.MovePosition(transform.position + direction * speed * Time.fixedDeltaTime);
    }

    void DisabledActionZone()
    {
        actionZone.enabled = false;
    }

    public void AddColor()
    {
        // Caps the count at six; further calls do nothing, including playing no sound.
        if (numColors + 1 <= 6)
        {
            // The selector is set before the increment, so the first unlock plays sound 0, the
            // second plays sound 1, and so on.
            kl.SetIntVar("selector",numColors);
            kl.Play();
            numColors += 1;
            // Advances the music by one track per unlock.
            musica.NextTrack();
        }
    }

    public int GetNumColors()
    {
        return numColors;
    }

    public void ChangeFootsTrack(int n)
    {
        tipoPasos = n;
    }

    public void ChangeAmbientSound(int n,int ncolor)
    {
        ambiente.ChangeTrack(n, ncolor);
    }

    public void CheckPoint()
    {
        // Stores where the player stands on entering the trigger, not the checkpoint object's own
        // position.
        checkPoint = transform.position;
    }

    public void ResetPosition()
    {
        transform.position = checkPoint;
    }
}

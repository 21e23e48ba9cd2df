using UnityEngine;

/// <summary>
/// Holds a player reference; it has no behaviour of its own.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

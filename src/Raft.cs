/*
 * Raft that ferries the player back and forth along the x axis between an island position and a
 * continent position. Touching it while it is coloured and the player has at least two colours
 * starts a trip. Update then moves the parent each frame and carries the player at a fixed height.
 * On arrival it flips the target, turns the raft around and sets the player 5 units to one side.
 */
using UnityEngine;

public class Raft : MonoBehaviour
{
    ObjectController oc;
    GameObject player;
    bool isMoving;
    float islandPos =  223f;
    float continentPos = 89.7f;

    float startingPlayerPos;
    float lastPos;
    float time;
    bool canStartAgain = true;
    // Start is called before the first frame update
    void Start()
    {
        oc = GetComponent<ObjectController>();
        player = GameObject.FindGameObjectWithTag("Player");
        // The first trip heads to the island x.
        lastPos = islandPos;
        
    }

    public void Move()
    {

        float speed = 15f;
        // Only x changes; the parent keeps its y and z.
        transform.parent.position = Vector3.MoveTowards(transform.parent.position, new Vector3(lastPos, transform.parent.position.y, transform.parent.position.z), speed * Time.deltaTime);
        // The player keeps the height recorded when the trip began, while following the raft's x
        // and z.
        player.transform.position = new Vector3(transform.parent.position.x, startingPlayerPos, transform.parent.position.z);
        // MoveTowards reaches its target exactly, so this float equality does become true on
        // arrival.
        if (lastPos == transform.parent.position.x)
        {
            if(lastPos == islandPos)
            {
                lastPos = continentPos;
                // Arriving at the island (223), the player is placed 5 units along +x at 228.
                // Arriving at the continent (89.7), the player goes 5 units toward -x at 84.7.
                player.transform.position = new Vector3(transform.parent.position.x + 5f, startingPlayerPos, transform.parent.position.z);
            }
            else
            {
                lastPos = islandPos;
                player.transform.position = new Vector3(transform.parent.position.x - 5f, startingPlayerPos, transform.parent.position.z);
            }
            // A 180-degree turn makes the raft face the way it came.
            transform.parent.transform.Rotate(0, 180, 0, Space.Self);
            isMoving = false;
            canStartAgain = true;
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (isMoving)
            Move();
    }

    void OnCollisionEnter(Collision collision)
    {
        // isMoving and canStartAgain both block a new trip until the current one has finished.
        if(collision.gameObject.tag == "Player" && oc.isColored && player.GetComponent<PlayerController>().GetNumColors() >= 2 && !isMoving && canStartAgain)
        {
            canStartAgain = false;
            startingPlayerPos = player.transform.position.y;
            isMoving = true;
            
        }
    }

}

/*
 * Carries the player up in a balloon once the fire, the basket and the other balloon are all
 * coloured and the player stands inside its trigger. While it moves, each frame steps the balloon
 * toward a fixed destination and pins the player just above the basket. On arrival the player is
 * dropped at a fixed landing point.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    Vector3 lastPos;
    GameObject player;
    public GameObject fire;
    public GameObject basket;
    public GameObject otherBalloon;
    bool isMoving;
    // Start is called before the first frame update
    void Start()
    {
        lastPos = new Vector3(20f, 82f, 314f);
        player = GameObject.FindGameObjectWithTag("Player");
        isMoving = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(isMoving)
        {
            float speed = 15f;
            transform.position = Vector3.MoveTowards(transform.position, lastPos, speed * Time.deltaTime);
            player.transform.position = new Vector3(basket.transform.position.x, basket.transform.position.y + 1f, basket.transform.position.z);
            // MoveTowards lands exactly on its target, so this exact comparison is reached; only
            // the height is compared.
            if (transform.position.y == lastPos.y)
            {
                player.transform.position = new Vector3(27f, 87f, 329f);
                isMoving = false;
            }
                
        }
    }

    void OnTriggerStay(Collider collision)
    {
        // The !isMoving check stops a player who stays in the trigger from restarting a ride that
        // is under way.
        if(collision.gameObject.tag == "Player" && fire.GetComponent<Fire>().isColored && basket.GetComponent<ObjectController>().isColored && otherBalloon.GetComponent<ObjectController>().isColored && !isMoving)
        {
            isMoving = true;
        }
    }
}

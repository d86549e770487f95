using UnityEngine;

public class Uranium : MonoBehaviour {

    public string itemName; // the name of the item

    /**
     * if in contact with the player, add 1 to uranium count
     * else do nothing
     * */
    void OnTriggerEnter2D(Collider2D collider)
    {
        // The match is on the object name "Player", not its tag.
        if(collider.gameObject.name == "Player")
        {
            collider.gameObject.GetComponent<Player>().addUraniums();
            // The seed changes on each pickup, and the pitch falls between 0.5 and 1.5.
            Random.seed = (int) Time.time + Random.seed; //gets a random seed based off the time
            gameObject.GetComponent<AudioSource>().pitch = Random.value+0.5f; //gets a random pitch
            gameObject.GetComponent<AudioSource>().Play();
            // The renderer and collider are turned off instead of destroying the object, so the
            // sound can finish.
            gameObject.GetComponent<SpriteRenderer>().enabled = false; //"removes" itself
            gameObject.GetComponent<Collider2D>().enabled = false; //gets rid of collider
        }
    }

    void Start () {
    }

    void Update () {
    }
}

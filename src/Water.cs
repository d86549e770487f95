using UnityEngine;
/**
 * Script used for the water
 * */
public class Water : MonoBehaviour {
    /**
     * Tells the players and enemies when to change under water mode on and off
     * */
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "Player")
        {
            // The player is found by name and any other object by the "Enemy" tag.
            other.gameObject.GetComponent<Actor>().toWater();
        }else if (other.tag == "Enemy")
        {
            other.gameObject.GetComponent<EnemyAI>().InWater(true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            other.gameObject.GetComponent<Actor>().fromWater();
        }else if (other.tag == "Enemy")
        {
            Debug.Log("got here");
            other.gameObject.GetComponent<EnemyAI>().InWater(false);
        }
    }

    void Start () {
    }

    void Update () {
    }
}

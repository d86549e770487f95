using UnityEngine;

/**
 * Script for the lightning objects
 * */
public class LightningScript : MonoBehaviour {

    float killtime; //used to remove this instance after 20 seconds

	// Use this for initialization
	void Start () {
        // Each bolt lives 20 seconds at most if it hits nothing.
        killtime = Time.time+20;
	}
	
	// Update is called once per frame
	void Update () {
        if(killtime < Time.time)
        {
            Destroy(gameObject);
        }
	}

    /*
     * collider to see what the lightning collides with
     * */
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            // A bolt hits for 10 and ignores the invulnerability window set on enemy contact.
            col.GetComponent<Player>().damageCharacter(10);
            Destroy(gameObject);
        }

    }
}

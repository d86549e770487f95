using UnityEngine;

/**
 * Used for the invisable walls in level 2
 * */
public class InvisWall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /**
     * hides the wall's renderer while the player is inside it,
     * and shows it again once the player leaves
     * */
    void OnTriggerEnter2D(Collider2D col)
    {
        // Only the player hides the wall; other colliders leave it visible.
        if (col.tag == "Player")
        {
            gameObject.GetComponent<Renderer>().enabled = false;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            gameObject.GetComponent<Renderer>().enabled = true;
        }
    }
}

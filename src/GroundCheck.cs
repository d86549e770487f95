using UnityEngine;

/**
 * Used on the player's groundCheck child component
 * */
public class GroundCheck : MonoBehaviour {

    public GameObject parent;
    // Use this for initialization
    void Start () {
	
	}
	
	// called every frame
	void Update () {
	
	}

    //trigger for when something touches the player's collider
    public void OnTriggerStay2D(Collider2D other)
    {
		// Stay runs every physics step, so grounded is set again each step while the feet touch
		// the floor.
		if(other.CompareTag("Floor"))
		{
        	parent.GetComponent<Movement>().grounded = true;
		}
        // Water seen by the feet also counts as water for movement, alongside the Water script's
        // own triggers.
        if (other.tag == "Water")
        {
            parent.GetComponent<Movement>().toWater();   
        }
    }

    //trigger for when something stops colliding with the player's collider
    public void OnTriggerExit2D(Collider2D other)
    {	
		if(other.CompareTag("Floor"))
		{
        	parent.GetComponent<Movement>().grounded = false;
		}
        if (other.tag == "Water")
        {
            parent.GetComponent<Movement>().fromWater(); 
        }
		
		
    }
}

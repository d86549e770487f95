using UnityEngine;

public class BouncerFish : MonoBehaviour {
    public GUIText text;        //to show text to the player
    public GameObject player;   //used to check if player had the worm in their inventory

    /**
     * checks what the fish collides with
     * */
	void OnTriggerEnter2D(Collider2D col){
        // Both branches ask the same player reference, so the message depends on the worm held at
        // the moment of contact.
        if(col.tag == "Player" && !player.GetComponent<Player>().hasWorm())
        {
            text.text = "Hey, kid. I'm flipping starving.\nBring me something to eat and maybe I'll let you pass.";
            text.enabled = true;    
        }
        else if (col.tag == "Player" && player.GetComponent<Player>().hasWorm())
        {
            text.text = "Thanks, kid. Go on through.\nCareful. The boys inside'll rough you up.";
            player.GetComponent<Player>().removeWorm();   //the worm is handed over
            // The fish and its text are removed two seconds later, long enough for the player to
            // read the thanks.
            Destroy(gameObject, 2f);
            text.enabled = true;
            Destroy(text, 2f);
        }
	}
	
	/// <summary>
	/// Any collider leaving hides the text, not only the player.
	/// </summary>
	void OnTriggerExit2D(Collider2D col)
	{
		text.enabled = false;
	}
	
	// Use this for initialization
	void Start () {
		text.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;

/**
 * Built off Movement
 * Script for player object
 * */
public class Player : Movement {

    public Transform spawn; //spawn point/checkpoint
    private bool worm; //bool to check if player has worm
    private int uraniums; //stores amount of uranium "collected" by player
    private int deaths; //tallys number of deaths
    private int invulnCount; //frames left of invulnerability after being damaged
    private int uraniumsToLv1 = 25; //used to determin how many 'points' it takes to advance
    private int uraniumsToLv2 = 65;
	static int lv0hp = 10;
	static int lv1hp = 20;
	static int lv2hp = 30;
	/**
     * Initialze function for the player object
     * */
	// Use this for initialization
	void Start () {
        // dead is forced true so characterDies below does a full respawn at the spawn point.
        dead = true; //so the player respawns on game start
		invulnCount = 100; //used to make player invunrable for a time after being damaged
        maxHealth = lv0hp;
        currHealth = maxHealth;
        initialize();
        evolution = 0; //or: level
        uraniums = 0;
        inWater = true;
        // levelUp at evolution 0 with no uranium only sets the small 2.5 by 1.9 collider.
        levelUp();	
        worm = false; //not have worm
        characterDies(); //so the player spawns at spawn location
        // Deaths is reset after the respawn, since characterDies counts that respawn as one.
        deaths = 0;
        dead = false;

	}

    /**
     * used for continuous function evalation
     * */
	void FixedUpdate () {
        move(); //from parent class
        // At 100 steps per window and 50 physics steps per second, being hit grants about two
        // seconds of immunity.
        invulnCount--;
        if(invulnCount < 0)
        {
            invulnCount = 0;
        }
        
    }


    /**
     * function used for leveling up
     * */
    void levelUp()
    {
		// evolution and size changers
        if (evolution == 0 && uraniums >= uraniumsToLv1) //goes from salamander to larger salamander
        {
            maxHealth = lv1hp;
            currHealth = maxHealth;
            evolution = 1;
            gameObject.GetComponent<Animator>().SetInteger("evolution", 1);
            GetComponent<BoxCollider2D>().size = new Vector2(2.5f, 3.5f);
			
        }else if(evolution == 1 && uraniums >= uraniumsToLv2) //goes to winged and larger salamender
        {
            maxHealth = lv2hp;
            currHealth = maxHealth;
            evolution = 2;
            gameObject.GetComponent<Animator>().SetInteger("evolution", 2);
        }else if(evolution == 0 && uraniums < uraniumsToLv1)
        {
			//resize box collider
            GetComponent<BoxCollider2D>().size = new Vector2(2.5f, 1.9f); 
			
        }else if(uraniums >= 100)
        {
            Application.LoadLevel("EndScreen");
        }
		
		
    }

    /**
     * Uranium and player collision function
     * */
    public void addUraniums()
    {
        uraniums += 1;
        levelUp();
    }

	/* Collider into player */
	public void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.CompareTag("Enemy") && invulnCount<1) //and player is not in "blink" mode
		{
			damageCharacter(10); //player takes 10 damage
			invulnCount = 100;
		}
	}

    /**
     * Actor, player inherited function to reset player on death
     * */
    override protected void characterDies(){ //parent class functions
        // Only a true dead flag respawns the player: position, velocity and health are reset and
        // one death is counted.
        if(dead) {
            transform.position = spawn.position; //move character to spawn
            GetComponent<Rigidbody2D>().velocity = Vector2.zero; //get rid of velocity (since static)
            currHealth = maxHealth; //restore health
            deaths++; //track how many times he died
            dead = false; //reset death bool
        }
	}
	
    /**
     * Setters and getters
     * */

    public int getUraniums()
    {
        return uraniums;
    }

    public void acquireWorm()
    {
        worm = true;
    }

    public void removeWorm()
    {
        worm = false;
    }

    public bool hasWorm()
    {
        return worm;
    }

    public int getDeaths()
    {
        return deaths;
    }

}

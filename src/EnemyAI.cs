using UnityEngine;

/**
 * Used for all enemy animals
 * */
public class EnemyAI : MonoBehaviour {
	
	GameObject enemy;
	public GameObject player;
	private Transform childTran;
	bool hasBurst;
	float timeToUpdate; //update interval
	public float speed;
	Vector3 rayDirection;//used for raycasting
	public int moveType; //used to differentiate between different animals

    //points bettween which the enemy will move
	public Vector3 point1; 
	public Vector3 point2;
	Vector3 curDest; //current destination
    public Vector3 spawnLocation; //where this enemy spawned
    bool inWater; //used to determine if they're in water
    public GameObject lightningBolt; //projectile the cloud shoots
    
	/**
     * helper function to check if player is in sight (distance view dependant on enemy type);
     * */
	bool CanSeePlayer(){
		// The ray points from this enemy to the player; only the Player and Default layers are
		// tested, so anything on another layer does not block sight.
		rayDirection = player.GetComponent<Transform>().position - gameObject.GetComponent<Transform>().position;
		string[] allowedLayers = new string[2] { "Player", "Default" };
		float viewDist = 0;
		// Fish see 20 units and all other enemies see 45.
		if(moveType == 1) //fish
		{
			viewDist = 20.0f;
		}
		else //other enemies
		{
			viewDist = 45.0f;
		}
		
		RaycastHit2D hit = Physics2D.Raycast(gameObject.GetComponent<Transform>().position, rayDirection, viewDist, LayerMask.GetMask(allowedLayers)); 
		if(hit.transform != null)
		{
			if(hit.transform.gameObject.tag == "Player")
			{
                return true;
			}
		}
        return false;

	}

	/*
	 * helper function to animate fish
	 * */
	void animate()
	{
		if(moveType == 1) //fish
		{
			// The fish animation switches to "inRange" within 8 units of the player, whether or
			// not it can see the player.
			if(Vector3.Distance(gameObject.GetComponent<Transform>().position, player.GetComponent<Transform>().position) <= 8.0f)
			{
				enemy.GetComponent<Animator>().SetBool("inRange", true);
			}else{
				enemy.GetComponent<Animator>().SetBool("inRange", false);
			}
		}
	}



    string facing = "right";
    /**
     * helper function to switch facing of enemy (usually used with 'facing' string
     * */
	void faceSwitch(){
		// Flipping the sign of x mirrors the sprite; the facing string must be kept in step by the
		// caller.
		gameObject.GetComponent<Transform>().localScale = new Vector3(transform.localScale.x*-1,transform.localScale.y,1);

	}
	
	
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");	
		timeToUpdate = 0;
		enemy = this.gameObject;
		hasBurst = true;
        // Walkers head first toward point1's x at their own height, so walking stays horizontal.
        curDest = new Vector3(point1.x, transform.position.y, 0);
        inWater = true;
        
    }

    /*
     * sets the inWater bool (called by the water class)
     * */
    public void InWater(bool newVal)
    {
        inWater = newVal;
    }

	// Update is called once per frame
	void FixedUpdate () {
        // Out of water a fish refreshes its burst every physics step, while otherwise a burst
        // comes at most once a second.
        if ((!inWater && moveType == 1) || timeToUpdate <= Time.time)
        {
            if (moveType == 1)
            {
                    hasBurst = true;
                    timeToUpdate = Time.time + 1f;
            }
            else
            {
                hasBurst = true;
                timeToUpdate = Time.time + 1f;
            }
		}
		
		Vector3 dir = (player.transform.position - gameObject.transform.position).normalized;
		
		bool canSee = CanSeePlayer();
        if(moveType == 1) //different for different animals
        {
            // Out of water, or with the player more than 50 units from the spawn, the fish swims
            // back to its spawn; canSee is forced true so that swim still runs.
            if (!inWater || Vector3.Distance(player.transform.position, spawnLocation) > 50)
            {
                dir = (spawnLocation - enemy.transform.position).normalized;
                canSee = true;
            }
        }
        
        if ((moveType == 1 || moveType == 3) && canSee)
        {
			if(hasBurst && moveType == 1) //fish follows the player
			{
				if(facing == "left")
				{
					if(player.GetComponent<Transform>().position.x > enemy.GetComponent<Transform>().position.x)
					{
						faceSwitch();                                      
						facing = "right";
					}
				}else{
					if(player.GetComponent<Transform>().position.x < enemy.GetComponent<Transform>().position.x)
					{
						faceSwitch();
						facing = "left";
					}
				}
				// The burst is one push of 1500 along the unit direction; drag then slows it until
				// the next burst.
				gameObject.GetComponent<Rigidbody2D>().AddForce(dir * 1500);
				hasBurst = false;
			}else if(hasBurst) //cloud shoots lightning at the player
			{
				enemy.GetComponent<Animator>().SetBool("inRange", true);
				Vector3 lightningDir = player.GetComponent<Transform>().position - enemy.GetComponent<Transform>().position;
                
				GameObject lightningClone = Instantiate(lightningBolt, transform.position, Quaternion.identity) as GameObject;
				// The bolt is turned about z to face the player, and flies at 20 units per second
				// toward where the player stood.
				float angle = Mathf.Atan2(lightningDir.y, lightningDir.x) * Mathf.Rad2Deg;
				lightningClone.transform.rotation = Quaternion.Euler(0, 0, angle);
				lightningDir = lightningDir.normalized;
				lightningClone.GetComponent<Rigidbody2D>().velocity = lightningDir*20;
				hasBurst = false;
			}
        }else if(moveType == 2) //walking animal (salamander)
        {
            Vector3 curPos = gameObject.GetComponent<Transform>().position;
            gameObject.GetComponent<Transform>().position = Vector3.MoveTowards(curPos, curDest, 5.0f*Time.deltaTime);
            // The turn happens within 2 units of the end, so the walker never quite reaches either
            // point.
            if (Vector3.Distance(curDest, transform.position) <= 2)
            {
				faceSwitch();
				if(facing == "left")
				{
					facing = "right";
				}else{
					facing = "left";
				}
                // Destinations are compared by exact x, so point1 and point2 must differ in x or
                // the walker stays on point2.
                if (curDest.x == point1.x)
                {
                    curDest.Set(point2.x, curDest.y, 0);
                    
                }
                else
                {
                    curDest.Set(point1.x, curDest.y, 0);
                }
				
            }
        }
        else
        {
            enemy.GetComponent<Animator>().SetBool("inRange", false);
        }
		
        animate();

	}
}

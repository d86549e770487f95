/*
 * Turns input axes into forces on the actor's Rigidbody2D. initialize must run before move,
 * because move first calls changeMode, which sets drag, gravity and moveForce on the cached body
 * from inWater, evolution and grounded. move then applies two-axis movement in water or while
 * flying, or walking with a grounded-only jump.
 */
using UnityEngine;

/**
 * Movement built off Actor
 * */
public class Movement : Actor {

    public float moveForce; 
    public float jumpForce;
    private Transform creatureTransform;
    private Rigidbody2D creatureBody;
    public bool grounded;
    public bool flying;

    /* sets the body, transform and jumpforce vars */
    protected void initialize(){
        creatureBody = GetComponent<Rigidbody2D>();
        creatureTransform = GetComponent<Transform>();
        // Replaces any jumpForce value set in the inspector.
        jumpForce = 2000;
	}

    /* public move call of the 2d axes */
    public void move()
    {
		changeMode();
        bool jump = false;
        float moveX = Input.GetAxis("Horizontal");
        float moveY = Input.GetAxis("Vertical");
        if(Input.GetAxis("Jump") > 0)
        {
            jump = true;
        }
		
		// Zero horizontal input keeps the last facing; otherwise x scale is set to exactly 1 or
		// -1.
		if(moveX<0)
		{
			gameObject.GetComponent<Transform>().localScale = new Vector3(-1,1,1);
		}else if( moveX > 0)
		{
			gameObject.GetComponent<Transform>().localScale = new Vector3(1, 1,1);
		}
        if (inWater || flying)
        {
            waterMove(moveX, moveY);
        }
        else
        {
            landMove(moveX, jump);
        }
        
    }

    /**
     * wrapper function for moving
     * */
    void waterMove(float moveX, float moveY)
    {
        moveVertical(moveY);
        moveHorizontal(moveX);
    }

    void landMove(float moveX, bool jump)
    {
        moveHorizontal(moveX);
        if (jump) {
            jumpUp();
        }

    }

    /**
     * water functions
     * */

    /* move creature horizontally */
    void moveHorizontal(float x)
    {
        creatureBody.AddForce(creatureTransform.right * x * moveForce);
    }
	
	
	/* move creature vertically */
    void moveVertical(float y)
    {
        creatureBody.AddForce(creatureTransform.up * y * moveForce);
    }

    /* normal creature functions */

    void jumpUp()
    {
        if (grounded)
        {
            
            creatureBody.AddForce(creatureTransform.up * jumpForce);
        }
        // Cleared even when no force was applied; GroundCheck sets it true again while a Floor
        // collider stays in contact.
        grounded = false;
        
        
    }
    void changeMode() //changes platformer traits of creature
    {
		if(inWater)
		{
			creatureBody.drag = 7;
			if(evolution == 0)
				moveForce = 80;
			else
				moveForce = 100;
			creatureBody.gravityScale = 0;
			
		} else if(evolution == 0 && !inWater && grounded)
		{
			dead = true;
			characterDies();
		}
        else if (evolution != 2 && !inWater)
        {
            moveForce = 60;
            creatureBody.drag = 2;
            creatureBody.gravityScale = 7;
        }else if(evolution == 2 && !inWater)
		{
			creatureBody.drag = 3;
            moveForce = 60;
            creatureBody.gravityScale = 2;
			// Nothing in this class clears flying, so from here on move keeps using two-axis
			// movement.
			flying = true;
		}
        
    }
    
}

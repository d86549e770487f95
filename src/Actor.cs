/*
 * Holds an actor's health, dead flag and water flag. damageCharacter lowers health and then checks
 * it, and characterDies, which subclasses can override, runs whenever the dead flag is set; by
 * default it destroys the game object.
 */
using UnityEngine;

public class Actor : MonoBehaviour {
    protected int maxHealth; 
    protected int currHealth;
    protected bool dead;
    public int evolution;
    public bool inWater;

    /**
     * Sets health vars
     * Set dead false
     * */
    void Start() {
        dead = false;
        currHealth = maxHealth;
    }

    void Update() {

    }

    /**
     * Checks if alive
     * if not, reset vars and call characterDies()
     * */
	private void checkAlive(){
		// Zero counts as dead: 10 health minus 10 damage leaves 0, so health is refilled to
		// maxHealth before characterDies runs.
		if(currHealth <= 0) {
            currHealth = maxHealth;
            dead = true;
        }
        if (dead){
			characterDies();
		}
	}
	
    public void damageCharacter(int damage){
		currHealth -= damage;
		checkAlive();
	}

    /**
     * Destory this instance;
     * */
    virtual protected void characterDies() {
        Destroy(this.gameObject);
	}
    /**
     * setters and getters
     * */
    public void fromWater()
    {
        inWater = false;
    }

    public void toWater()
    {
        inWater = true;
    }

    public int getCurrHealth() { 
		return currHealth;
	}
	
	public int getMaxHealth() { 
		return maxHealth;
	}
	
	public bool isDead() { 
		return dead;
	}

    public bool isInWater()
    {
        return inWater;
    }
}

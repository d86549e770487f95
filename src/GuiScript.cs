using UnityEngine;

public class GuiScript : MonoBehaviour {
    public GUIText uraniumsText;        //to show the amount of uranium player has
    public GUIText healthText;          //displays player's health
    public GUIText deathcount;          //displays how many times the player has died
    public Player playerData;           //holds reference to player object
    public GUITexture worm;             //reference to worm

    /**
     * initialize void.
     * */
	void Start () {
        setHud();

    }

    /**
     * used to update HUD
     * */
	void Update () {
        setHud();
    }

    /**
     * sets HUD
     * */
    private void setHud()
    {
        // The HUD is rebuilt every frame, so it needs no hook when values change.
        uraniumsText.text = "Uraniums: " + playerData.getUraniums();
        uraniumsText.color = Color.black;
        healthText.text = "Health: " + playerData.getCurrHealth() + "/" + playerData.getMaxHealth();
        healthText.color = Color.black;
        deathcount.text = "Deaths: " + playerData.getDeaths();
        deathcount.color = Color.black;

		
		
		
        // The worm icon follows hasWorm directly, so it disappears once removeWorm runs.
        if (playerData.hasWorm())
        {
            worm.enabled = true;
        }
        else
        {
            worm.enabled = false;
        }
        
    }
}

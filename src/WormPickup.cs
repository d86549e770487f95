using UnityEngine;

public class WormPickup : MonoBehaviour {
    
    /**
     * if players touches the worm, player acquires the worm
     * */
	void OnTriggerEnter2D(Collider2D collider)
    {
        // The match is on the name "Player"; the worm is held until removeWorm runs.
        if (collider.gameObject.name == "Player")
        {
            
                collider.gameObject.GetComponent<Player>().acquireWorm();
                DestroyObject(this.gameObject);
        }
    }

    void Start () {
    }

    void Update () {
    }
}

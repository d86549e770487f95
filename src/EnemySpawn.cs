/*
 * Spawns one enemy from the enemyType prefab when the scene starts, stores this spawner's world
 * position as the enemy's spawnLocation, and chooses its EnemyAI moveType from the prefab's name.
 */
using UnityEngine;

/**
 * Used to spawn enemies
 * */
public class EnemySpawn : MonoBehaviour {
	
	GameObject spawnPoint;
	public GameObject enemyType; //enemy to spawn
	public GameObject walkPointLeft; //salamander uses
	public GameObject walkPointRight; //salamander uses
	public float speed;
	
	// Use this for initialization
	void Start () {
		spawnPoint = this.gameObject;
		// localPosition and localRotation are used as world values, so the enemy appears at
		// spawnLocation only when the spawner has no parent.
		GameObject enemyClone = Instantiate(enemyType, spawnPoint.GetComponent<Transform>().localPosition, spawnPoint.GetComponent<Transform>().localRotation) as GameObject;
        enemyClone.GetComponent<EnemyAI>().spawnLocation = spawnPoint.transform.position;
		// Any name other than BullyFish or Cloud gets walking mode 2, so both walk points must be
		// assigned for those prefabs.
		if(enemyType.name == "BullyFish")
		{
			enemyClone.GetComponent<EnemyAI>().moveType = 1;
		}else if(enemyType.name == "Cloud"){
			enemyClone.GetComponent<EnemyAI>().moveType = 3;
		}else{
			enemyClone.GetComponent<EnemyAI>().moveType = 2;
			enemyClone.GetComponent<EnemyAI>().point1 = walkPointLeft.transform.position;
			enemyClone.GetComponent<EnemyAI>().point2 = walkPointRight.transform.position;
			enemyClone.GetComponent<EnemyAI>().speed = speed;
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
	}
}

/*
 * Spawns enemies in one of two modes. A random spawner starts a coroutine that waits startWait,
 * then repeatedly spawns one enemy near the spawner, waits spawnWait plus waveWait, and sends each
 * enemy after the GameController's current player. Otherwise, the first time the player enters the
 * trigger, numberEnemies enemies spawn at once, each given the player as target but not made
 * aggressive.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawner : MonoBehaviour
{
	public GameObject enemy;
	public int numberEnemies = 1;
	public float spawnWait = 0.5f;
	public float startWait = 5;
	public float waveWait = 10;
	public bool randomSpawner;
	
	/// <summary>
	/// Makes trigger mode spawn only once per spawner.
	/// </summary>
	private bool triggered;
	
	private GameController gameController;

	// Use this for initialization
	void Start ()
	{
		gameController = GetController<GameController>("GameController");
		if(randomSpawner){
        	StartCoroutine(SpawnWaves()); 
		}
	}
	
	void OnTriggerEnter (Collider otherCollider)
	{
		if(!randomSpawner){
			GameObject player = GameObject.FindWithTag ("Player");
			if(!triggered && player && otherCollider.tag == "Player"){
				triggered = true;
				
				float offset = 4f;
				for(int i = 0; i < numberEnemies; i++)
				{
					Vector3 diff = transform.position - player.transform.position;
					// Four times the player-to-spawner vector from the player: a spawner at
					// (10,0,10) and a player at the origin give (40,0,40), and each later enemy
					// sits 4 units further along Z.
					Vector3 spawnPosition = player.transform.position + diff*4;
					Vector3 spawnPosition2 = spawnPosition + new Vector3(0,0,i * offset);
					
					GameObject newEnemy = Instantiate(enemy, spawnPosition2, transform.rotation) as GameObject;

					//set enemy aggressive
					EnemyMover enemyMover = newEnemy.GetComponent<EnemyMover>();
					enemyMover.player = player.transform;
				}
			}
		}
	}
    
	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true)
		{
        	for (int i = 0; i < 1; i++)
        	{
            	Vector3 spawnPosition = new Vector3 
				(
                	Random.Range(transform.position.x - 5, transform.position.x + 5), 
					transform.position.y, 
					transform.position.z
				);
         	   Quaternion spawnRotation = Quaternion.identity;
				
				GameObject newEnemy = Instantiate(enemy, spawnPosition, spawnRotation) as GameObject;
				
				EnemyMover enemyMover = newEnemy.GetComponent<EnemyMover>();
				
				// Without a player, as between lives, the enemy keeps the target and aggression it
				// had from its prefab.
				if(enemyMover != null && gameController.GetPlayer() != null){
					enemyMover.player = gameController.GetPlayer().transform;
					enemyMover.aggressive = true;
				}
				Debug.Log("spawned enemy");
            	yield return new WaitForSeconds (spawnWait);
         	}
        	
			yield return new WaitForSeconds (waveWait);
        }
	}
	
	
	/// <summary>
	/// Returns null when no object has the tag or that object has no T.
	/// </summary>
	private T GetController<T>(string tag) where T : Component{
		T controller = null;
		GameObject gameControllerObject = GameObject.FindWithTag (tag);
		if (gameControllerObject != null) {
			controller = gameControllerObject.GetComponent<T> ();
		}
		return controller;
	}
	
	
}

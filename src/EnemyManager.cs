/*
 * Spawns one enemy offset 20 units on both X and Z from the player and facing the player's
 * direction. It points the enemy's EnemyMover at the player without making it aggressive, and only
 * logs when no player exists.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{

	public GameObject enemy;				
	public float spawnTime = 3f;		
	public Transform[] spawnPoints;	

	void Start(){
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}
	
	void Spawn ()
	{
		try{
			
			GameObject currentPlayerReference = GameObject.FindWithTag("Player");
			
			if( currentPlayerReference )
			{
				GameObject newEnemy = Instantiate(enemy, currentPlayerReference.transform.position + new Vector3(20,0,20), currentPlayerReference.transform.rotation) as GameObject;
				
				//set enemy aggressive
				EnemyMover enemyMover = newEnemy.GetComponent<EnemyMover>();
				enemyMover.player = currentPlayerReference.transform;

			}
			else
			{
				Debug.Log("no player");
			}
		}catch(System.NullReferenceException x){
			Debug.LogError("nre: " + x.StackTrace);
		}
	}

}

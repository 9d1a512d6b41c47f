/*
 * Owns the score, the lives and the player's life cycle. Start fills the lives, shows score and
 * lives, starts a once-per-second killed-message check and spawns the player. Killed takes a life:
 * at zero it shows game over and enables the R key to reload the scene, otherwise it respawns the
 * player two seconds later. Each spawn retargets the camera and all enemies tagged Enemy, then
 * hides the shop panel.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	public GameObject hazard;
	public Vector3 spawnValues;
	public int hazardCount;
	public float spawnWait;
	public float startWait;
	public float waveWait;

	public HudController hudController;
	private bool gameOver;
	private bool restart;
	private int score;

	public GameObject playerPrefab;
	private GameObject player;
	public int totalLives;
	private int currentLives;
	private bool killed;

	void Start ()
	{
		currentLives = totalLives;
		
		gameOver = false;
		restart = false;
		score = 0;
		UpdateScore();
		
		StartCoroutine (KilledReport());
		
		InstantiatePlayer ();
		hudController.SetLivesRemaining(currentLives);
	}

	void Update ()
	{
		if (restart)
		{
			if (Input.GetKeyDown (KeyCode.R))
			{
				Application.LoadLevel (Application.loadedLevel);
			}
		}
	}
	
	IEnumerator KilledReport ()
	{
		while (true) {
			if(gameOver){
				break;
			}
			// killed stays true from a death until the respawn clears it, so the message shows for
			// about those two seconds. The loop ends once gameOver is set and leaves the HUD as it
			// was.
			if (killed && !gameOver) {
				hudController.ShowKilled();
			} else if(!gameOver) {
				hudController.HideKilled();
			}
			yield return new WaitForSeconds (1);
		}
	}
	
	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true)
		{
			for (int i = 0; i < hazardCount; i++)
			{
				Vector3 spawnPosition = new Vector3 
					(
						Random.Range(-spawnValues.x, spawnValues.x), 
							spawnValues.y, 
							spawnValues.z
						);
				Quaternion spawnRotation = Quaternion.identity;
				Instantiate (hazard, spawnPosition, spawnRotation);
				yield return new WaitForSeconds (spawnWait);
			}
			yield return new WaitForSeconds (waveWait);
		}
	}
	
	private void InstantiatePlayer ()
	{
		killed = false;
		player = Instantiate (playerPrefab) as GameObject;
		
		CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
		
		cameraFollow.target = player.transform;
		
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("Enemy");
		
		foreach (GameObject enemy in gameObjects) {
			EnemyMover enemyMover = enemy.GetComponent<EnemyMover>();
	        if (enemyMover != null) {
				enemyMover.player = player.transform;
			}
		}
		
		// FindWithTag only finds active objects, so this catches a panel left open; the player
		// must enter the shop trigger again to see it.
		GameObject shopStationPanel = GameObject.FindWithTag ("ShopStationPanel");
		if (shopStationPanel) {
			shopStationPanel.SetActive(false);
		}
	}
	
	public void AddScore (int newScoreValue)
	{
		score += newScoreValue;
		UpdateScore ();
	}

	void UpdateScore ()
	{
		hudController.SetScore(score);
	}
	
	public void Killed(){
		currentLives--;
		killed = true;
		
		hudController.SetLivesRemaining (currentLives);
		
		if (currentLives <= 0) {
			GameOver ();
		} else {
			// Dropping the reference makes GetPlayer return null until the respawn, which the
			// spawners check.
			player = null;
			StartCoroutine(WaitThenSpawn (2));
		}
	}
	
	IEnumerator WaitThenSpawn(float waitTime){
		yield return new WaitForSeconds (waitTime);
		InstantiatePlayer();
	}
	
	public void GameOver ()
	{
		hudController.ShowGameOverMessage ();
		hudController.ShowRestartMessage ();
		gameOver = true;
		restart = true;
	}
	
	public GameObject GetPlayer(){
		return player;
	}
}

/*
 * Decides what happens when this trigger touches another collider. It ignores boundaries, spawn
 * points, internals, the shop and contact between two enemies. Weapon fire that hits an enemy's
 * internals is routed into that enemy's health. Any other contact blows up both objects and adds
 * scoreValue to the score. Score changes go through the GameController found by tag at start, and
 * hits go to the EnemyController and EnemyMover on a parent object.
 */
using UnityEngine;

public class DestroyByContact : MonoBehaviour 
{
	public GameObject explosion;
	public GameObject playerExplosion;
	public GameObject enemyHitExplosion;
	public int scoreValue;
	private GameController gameController;

	void Start ()
	{
		GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
		if (gameControllerObject != null)
		{
			gameController = gameControllerObject.GetComponent <GameController>();
		}
		if (gameController == null)
		{
			Debug.Log ("Cannot find 'GameController' script");
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// The && binds tighter than the ||'s, so the last term drops only contacts where this
		// object and the other are both tagged Enemy.
		if (other.tag == "Boundary" || other.tag == "EnemySpawnPoints" || other.tag == "EnemyInternals"
		    || other.tag == "ShopStation" || tag == "Enemy" && other.tag == "Enemy")
		{
			return;
		}
	
		if(tag == "EnemyInternals" && other.tag != "WeaponFire"){
			Debug.Log("EnemyInternals this: " + GetInstanceID() + this + " TAG: [" + tag + "] other: "+other+other.GetInstanceID() + " TAG: [" + other.tag + "]");
			return;
		} else
		if(tag == "EnemyInternals" && other.tag == "WeaponFire"){
			Debug.Log("Enemy <- WeaponFire " + "this: " + GetInstanceID() + this + " TAG: [" + tag + "] other: "+other+other.GetInstanceID() + " TAG: [" + other.tag + "]");
			Instantiate (enemyHitExplosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
			//hit
			EnemyController enemyController = GetComponentInParent<EnemyController>();
			bool dead = enemyController.CauseDamage(other.gameObject, other.gameObject.GetComponent<WeaponFireDamage>());
			
			//activate enemy aggressive
			EnemyMover enemyMover = GetComponentInParent<EnemyMover>();
			enemyMover.aggressive = true;
			
			Destroy (other.gameObject);
			if(dead){
				Instantiate (explosion, transform.position, transform.rotation);
				gameController.AddScore (scoreValue);
				Destroy(transform.parent.gameObject);
			}
		} else
		if (other.tag == "Player"){
			return;
		}else
		if (tag == "Untagged" && other.tag == "WeaponFire") {
			Debug.Log("untagged " + "this: " + GetInstanceID() + this + " TAG: [" + tag + "] other: "+other+other.GetInstanceID() + " TAG: [" + other.tag + "]");
			return;
		} else {

			Debug.Log("this: " + GetInstanceID() + this + " TAG: [" + tag + "] other: "+other+other.GetInstanceID() + " TAG: [" + other.tag + "]");
			
			Instantiate (explosion, transform.position, transform.rotation);
			gameController.AddScore (scoreValue);
			Debug.Log ("destroying: " + GetInstanceID()+this + " other: " +other + other.GetInstanceID() + " coll trig: " + other.isTrigger);
			Destroy (other.gameObject);
			Destroy (gameObject);
		}
	}
	
	/// <summary>
	/// Only logs the collision; the trigger handler above does the work.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		Debug.Log ("onCollEnter: " +collision.collider + " this: " + GetInstanceID());
	}
}

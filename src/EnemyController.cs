/*
 * Tracks an enemy's health. Each hit pushes the rigidbody by the projectile's velocity, subtracts
 * damage and returns true on the hit that takes health to zero or below.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public float startHealth;
	private float health;
	// Use this for initialization
	void Start ()
	{
		health = startHealth;
	}
	
	/// <summary>
	/// Deals a fixed 10 damage, so startHealth 25 gives 15, then 5, then -5: death on the third
	/// hit.
	/// </summary>
	public bool CauseDamage(GameObject gameObject){
		rigidbody.AddForce(gameObject.rigidbody.velocity);
		health -= 10;
		if(health <= 0 && health + 10 > 0){
			return true;
		}
		return false;
	}
	
	public bool CauseDamage(GameObject gameObject, WeaponFireDamage weaponFireDamage){
		rigidbody.AddForce(gameObject.rigidbody.velocity);
		float damage = weaponFireDamage.GetDamage();
		health -= damage;
		if(health <= 0 && health + damage > 0){
			return true;
		}
		return false;
	}
	
	private void TestReceiveMsg(bool test){
		Debug.Log("msg: " +test);
	}
}

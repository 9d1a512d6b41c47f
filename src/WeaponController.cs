/*
 * Takes the DefaultCannon from WeaponFactory at start, then shoots it from shotSpawn after delay
 * seconds and every fireRate seconds.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	private Weapon weapon;

	public Transform shotSpawn;
	public float fireRate;
	public float delay;

	// Use this for initialization
	void Start ()
	{
		weapon = WeaponFactory.GetWeapon<BasicCannon>("DefaultCannon");

		InvokeRepeating ("Fire", delay, fireRate);
	}

	void Fire ()
	{
		weapon.Shoot(shotSpawn);
	}
}

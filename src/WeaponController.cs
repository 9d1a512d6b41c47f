/*
 * Takes the DefaultCannon from WeaponFactory at start, as a child so that it goes with this object,
 * then shoots it from shotSpawn after delay seconds and every fireRate seconds.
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
		((Component) weapon).transform.parent = transform;

		InvokeRepeating ("Fire", delay, fireRate);
	}

	void Fire ()
	{
		weapon.Shoot(shotSpawn);
	}
}

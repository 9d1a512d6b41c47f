/*
 * Lets a fired shot report damage from the weapon that launched it.
 */
using UnityEngine;

public class WeaponFireDamage : MonoBehaviour {
	// set by weapon
	public Weapon weapon;

	public float GetDamage () {
		return weapon.GetBaseDamage();
	}
}

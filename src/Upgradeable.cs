/*
 * Declares three upgrade levels, a firing and pricing contract, an upgrade contract, and one
 * interface that joins both contracts.
 */
using UnityEngine;

public enum UpgradeLevel{
	Level1,
	Level2,
	Level3
}

public interface Upgradeable
{
	void Upgrade(UpgradeLevel upgradeLevel);
}

public interface Weapon
{
	void Shoot(Transform shotSpawn);
	void ShootAt(Transform shotSpawn, Rigidbody target, Rigidbody from);
	float GetBaseDamage();
	int GetBasePrice();
}

/// <summary>
/// A weapon that can be upgraded.
/// </summary>
public interface WeaponUpgradeable : Weapon, Upgradeable
{
}

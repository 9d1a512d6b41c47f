/*
 * Builds weapons from Resources prefabs. GetWeapon returns the prefab's T component as a Weapon,
 * or null if T does not implement Weapon. createWeaponGameObject accepts only the name
 * "BasicCannon".
 */
using UnityEngine;

public class WeaponDescriptor {
	public string name;
	public float damage;
	public int price;
}

public class WeaponFactory {

	public static GameObject createWeaponGameObject(WeaponDescriptor descriptor, Transform shotSpawn) {
		if (descriptor.name == "BasicCannon") {
			GameObject go = (GameObject) GameObject.Instantiate(Resources.Load("DefaultCannon"));
			return go;
		}
		
		return null;
	}

	public static Weapon GetWeapon<T>(string prefabName) where T : Component
	{
		GameObject go = (GameObject) GameObject.Instantiate(Resources.Load(prefabName));
		Weapon retVal = go.GetComponent<T>() as Weapon;
		return retVal;
	}
}

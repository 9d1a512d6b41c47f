/*
 * Runs the shop station. At start it builds a BasicCannon at shotSpawn through WeaponFactory for
 * defence, and it fires that cannon at any enemy reported by FireOn. BuyGun gives the player's
 * PlayerController a weapon2 built from the first name in weaponNames.
 */
using UnityEngine;

public class ShopStationController : MonoBehaviour
{
	public GameObject [] stockWeapons;
	public string [] weaponNames;
	public GameObject defenceWeaponPrefab;
	private Weapon defenceWeapon;
	public Transform shotSpawn;

	// Use this for initialization
	void Start ()
	{
		WeaponDescriptor descriptor = new WeaponDescriptor();
		descriptor.name = "BasicCannon";
		GameObject weapObject = WeaponFactory.createWeaponGameObject(descriptor, shotSpawn);
		defenceWeapon = weapObject.GetComponent<BasicCannon>();
	}
	
	public void FireOn(GameObject gameObject)
	{
		defenceWeapon.ShootAt(shotSpawn,gameObject.rigidbody,shotSpawn.rigidbody);
	}
	
	public void BuyGun(){
		Debug.Log("station got BuyGun");
		GameObject player = GameObject.FindWithTag("Player");
		if(player != null){
			PlayerController playerController = player.GetComponent<PlayerController>();
			
			// Only weaponNames[0] is sold; an empty array throws here.
			playerController.weapon2 = WeaponFactory.GetWeapon<MonoBehaviour>(weaponNames[0]);
			((Component) playerController.weapon2).transform.parent = player.transform;
			
			Debug.Log("weap: " + playerController.weapon2);
		}
	}
	
	public void UpgradeWeapon(){
		
	}
	
	private Weapon GetWeapon<T>(string prefabName) where T : Component{
		GameObject gameObject = (GameObject)GameObject.Instantiate(Resources.Load(prefabName));
		Weapon playWeapon = gameObject.GetComponent<T> () as Weapon;
		return playWeapon;
	}
}

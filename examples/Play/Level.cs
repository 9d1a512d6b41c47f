/*
 * Level 0, built in code with Unity's own calls where a scene would hold it: the HUD, the game
 * controller, the camera, the player, enemies with their spawners and manager, the shop station, a
 * boundary and the space-shooter pieces. Art and explosions are blank placeholder objects.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	// The shop panel and the station that its buy button calls.
	public static GameObject shopPanel;
	public static ShopStationController station;

	public static void Build ()
	{
		// Prefabs, the two guns in Resources among them.
		GameObject explosion = Engine.Prefab (new GameObject ("Explosion"));
		explosion.AddComponent<DestroyByTime> ().lifetime = 1f;
		GameObject hitExplosion = Engine.Prefab (new GameObject ("HitExplosion"));
		hitExplosion.AddComponent<Done_DestroyByTime> ().lifetime = 0.5f;

		GameObject bolt = Body (Engine.Prefab (new GameObject ("Bolt")), 0.2f, true, "WeaponFire");
		bolt.AddComponent<Mover> ().fixY = true;
		bolt.AddComponent<WeaponFireDamage> ();
		BasicCannon cannon = Gun ("DefaultCannon", bolt, 20f, 10f, 0.25f);
		Gun ("HeavyCannon", bolt, 15f, 30f, 0.5f);

		GameObject enemyBolt = Body (Engine.Prefab (new GameObject ("EnemyBolt")), 0.2f, true, "WeaponFire");
		enemyBolt.AddComponent<Done_Mover> ().speed = 10f;
		enemyBolt.AddComponent<Done_DestroyByTime> ().lifetime = 4f;
		enemyBolt.AddComponent<WeaponFireDamage> ().weapon = cannon;

		GameObject player = Body (Engine.Prefab (new GameObject ("Player")), 1f, false, "Player");
		PlayerController playerController = player.AddComponent<PlayerController> ();
		playerController.speed = 20f;
		playerController.playerExplosion = explosion;
		playerController.hitExplosion = hitExplosion;
		playerController.shotSpawn = Child (player, "ShotSpawn", new Vector3 (0f, 0f, 1.5f)).transform;

		GameObject enemy = Body (Engine.Prefab (new GameObject ("Enemy")), 1f, false, "Enemy");
		enemy.AddComponent<EnemyController> ().startHealth = 25f;
		EnemyMover enemyMover = enemy.AddComponent<EnemyMover> ();
		enemyMover.speed = 10f;
		enemyMover.turnSmoothing = 5f;
		DestroyByContact internals = Trigger (Child (enemy, "Internals", Vector3.zero), 1f, "EnemyInternals").AddComponent<DestroyByContact> ();
		internals.explosion = explosion;
		internals.enemyHitExplosion = hitExplosion;
		internals.scoreValue = 20;
		Trigger (Child (enemy, "Aggression", Vector3.zero), 8f, "EnemyInternals").AddComponent<EnemyAgressionController> ();

		// The HUD first, so that its Start runs before the GameController's.
		GameObject hud = new GameObject ("Hud");
		hud.tag = "Hud";
		HudController hudController = hud.AddComponent<HudController> ();
		hudController.scoreText = Child (hud, "Score", Vector3.zero).AddComponent<Text> ();
		hudController.restartText = Child (hud, "Restart", Vector3.zero).AddComponent<Text> ();
		hudController.gameOverText = Child (hud, "GameOver", Vector3.zero).AddComponent<Text> ();
		hudController.healthText = Child (hud, "Health", Vector3.zero).AddComponent<Text> ();
		GameObject bar = Child (hud, "HealthBar", Vector3.zero);
		hudController.healthSlider = bar.AddComponent<Slider> ();
		hudController.healthSliderImage = bar.AddComponent<Image> ();
		hudController.healthSliderImage.color = new Color (0f, 1f, 0f, 1f);
		shopPanel = Child (hud, "ShopPanel", Vector3.zero);
		shopPanel.tag = "ShopStationPanel";
		shopPanel.SetActive (false);

		GameObject game = new GameObject ("GameController");
		game.tag = "GameController";
		GameController gameController = game.AddComponent<GameController> ();
		gameController.hudController = hudController;
		gameController.playerPrefab = player;
		gameController.totalLives = 3;

		// After the GameController, which gives it its target before its Start.
		GameObject view = Place (new GameObject ("Main Camera"), new Vector3 (0f, 15f, -10f), "MainCamera");
		view.AddComponent<Camera> ();
		view.AddComponent<CameraFollow> ();

		GameObject boundary = Trigger (new GameObject ("Boundary"), 60f, "Boundary");
		boundary.AddComponent<DestroyByBoundary> ();
		boundary.AddComponent<Done_DestroyByBoundary> ();

		Done_BGScroller background = Place (new GameObject ("Background"), new Vector3 (0f, -10f, 0f), "Untagged").AddComponent<Done_BGScroller> ();
		background.scrollSpeed = -0.25f;
		background.tileSizeZ = 30f;

		// An asteroid ahead of the ship, drifting toward it.
		GameObject hazard = Place (Body (new GameObject ("Asteroid"), 1f, true, "Enemy"), new Vector3 (0f, 0f, 12f), "Enemy");
		DestroyByContact hazardContact = hazard.AddComponent<DestroyByContact> ();
		hazardContact.explosion = explosion;
		hazardContact.scoreValue = 10;
		hazard.AddComponent<Done_Mover> ().speed = -0.5f;
		hazard.AddComponent<RandomRotator> ().tumble = 1f;
		hazard.AddComponent<Done_RandomRotator> ().tumble = 1f;

		// A turret firing along z = 30, toward +x.
		GameObject turret = Place (new GameObject ("Turret"), new Vector3 (-40f, 0f, 30f), "Untagged");
		turret.transform.rotation = Quaternion.Euler (new Vector3 (0f, 90f, 0f));
		Transform muzzle = Child (turret, "ShotSpawn", new Vector3 (1.5f, 0f, 0f)).transform;
		turret.AddComponent<AudioSource> ();
		WeaponController turretGun = turret.AddComponent<WeaponController> ();
		turretGun.shotSpawn = muzzle;
		turretGun.delay = 1f;
		turretGun.fireRate = 1.5f;
		Done_WeaponController turretLauncher = turret.AddComponent<Done_WeaponController> ();
		turretLauncher.shot = enemyBolt;
		turretLauncher.shotSpawn = muzzle;
		turretLauncher.delay = 1.5f;
		turretLauncher.fireRate = 2f;

		EnemySpawner waves = Spawner ("RandomSpawner", new Vector3 (0f, 0f, 40f), enemy);
		waves.randomSpawner = true;
		Spawner ("TriggerSpawner", new Vector3 (20f, 0f, 0f), enemy).numberEnemies = 2;
		EnemyManager manager = new GameObject ("EnemyManager").AddComponent<EnemyManager> ();
		manager.enemy = enemy;
		manager.spawnTime = 15f;

		GameObject shop = Place (new GameObject ("ShopStation"), new Vector3 (-20f, 0f, 0f), "ShopStation");
		station = shop.AddComponent<ShopStationController> ();
		station.weaponNames = new string[] { "HeavyCannon" };
		station.shotSpawn = Child (shop, "ShotSpawn", Vector3.zero).transform;
		GameObject body = Body (Child (shop, "Body", Vector3.zero), 2f, false, "ShopStation");
		body.rigidbody.mass = 10f;
		body.AddComponent<ShopStationBodyController> ();
		Trigger (Child (shop, "Shop", Vector3.zero), 5f, "ShopStation").AddComponent<PlayerShopController> ().panel = shopPanel;
		Trigger (Child (shop, "Defence", Vector3.zero), 15f, "ShopStation").AddComponent<FriendlyAggressionController> ();
	}

	static GameObject Place (GameObject go, Vector3 position, string tag)
	{
		go.transform.position = position;
		go.tag = tag;
		return go;
	}

	// A child at an offset from its parent, turned as the parent is.
	static GameObject Child (GameObject parent, string name, Vector3 offset)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		child.transform.position = parent.transform.position + offset;
		child.transform.rotation = parent.transform.rotation;
		return child;
	}

	static GameObject Trigger (GameObject go, float radius, string tag, bool trigger = true)
	{
		SphereCollider collider = go.AddComponent<SphereCollider> ();
		collider.radius = radius;
		collider.isTrigger = trigger;
		go.tag = tag;
		return go;
	}

	static GameObject Body (GameObject go, float radius, bool trigger, string tag)
	{
		go.AddComponent<Rigidbody> ();
		return Trigger (go, radius, tag, trigger);
	}

	static BasicCannon Gun (string name, GameObject shot, float shotSpeed, float damage, float fireRate)
	{
		GameObject go = Engine.Prefab (new GameObject (name), name);
		BasicCannon gun = go.AddComponent<BasicCannon> ();
		go.AddComponent<AudioSource> ();
		gun.shot = shot;
		gun.shotSpeed = shotSpeed;
		gun.baseDamage = damage;
		gun.fireRate = fireRate;
		return gun;
	}

	static EnemySpawner Spawner (string name, Vector3 position, GameObject enemy)
	{
		GameObject go = Trigger (Place (new GameObject (name), position, "EnemySpawnPoints"), 3f, "EnemySpawnPoints");
		EnemySpawner spawner = go.AddComponent<EnemySpawner> ();
		spawner.enemy = enemy;
		return spawner;
	}
}

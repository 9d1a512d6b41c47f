/*
 * Drives the game's level 0 through the static Engine and checks the resulting scene by tag and
 * name. The constructor reloads the level and clears the shared input before every test. Each test
 * then sets axes or keys, places or spawns objects, advances the engine some steps and asserts on
 * positions, health, score, HUD text and spawned clones. The helpers find the player, HUD and
 * enemies by tag, fire a fresh cannon at a point, count clones, capture console output and compare
 * vectors within a tolerance.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static scene: tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test plays level 0 of examples/Play from its first frame.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new GameTests for every test, so this reset runs before each one.
	/// </summary>
	public GameTests ()
	{
		Engine.AddLevel (0, Level.Build);
		Engine.Load (0);
		// Input axes are static and stay as set, so an axis held by an earlier test would keep
		// acting without this.
		Input.ResetInputAxes ();
		// One step lets the freshly built level run its first frame before any test looks at it.
		Engine.Run (1);
	}

	static GameObject Player { get { return GameObject.FindWithTag ("Player"); } }
	static PlayerController Ship { get { return Player.GetComponent<PlayerController> (); } }
	static HudController Hud { get { return GameObject.FindWithTag ("Hud").GetComponent<HudController> (); } }
	/// <summary>
	/// The prefab is read from the level's spawner, so tests spawn exactly the enemy that the
	/// spawner uses.
	/// </summary>
	static GameObject EnemyPrefab { get { return GameObject.FindWithTag ("EnemySpawnPoints").GetComponent<EnemySpawner> ().enemy; } }

	static GameObject Spawn (GameObject prefab, Vector3 position)
	{
		// Instantiate returns Object, hence the cast; the tests find clones by names ending in
		// "(Clone)".
		return (GameObject) Object.Instantiate (prefab, position, Quaternion.identity);
	}

	// A new DefaultCannon, 3 units beyond the target on z, fires once at it.
	static void FireAt (Vector3 target)
	{
		// The 180° yaw turns the muzzle's forward from +z to −z, so a shot from 3 units beyond on
		// z travels straight back at the target.
		GameObject muzzle = new GameObject ("Muzzle");
		muzzle.transform.position = target + new Vector3 (0f, 0f, 3f);
		muzzle.transform.rotation = Quaternion.Euler (new Vector3 (0f, 180f, 0f));
		WeaponFactory.GetWeapon<BasicCannon> ("DefaultCannon").Shoot (muzzle.transform);
	}

	static int Count (string tag, string name)
	{
		// The tag narrows the search first, and names must match exactly, so "Explosion(Clone)"
		// never counts "HitExplosion(Clone)".
		return System.Array.FindAll (GameObject.FindGameObjectsWithTag (tag), g => g.name == name).Length;
	}

	static void Kill ()
	{
		// One bolt takes 10 hull in the damage test, so 5 health cannot survive it; ten steps give
		// the bolt time to cover its 3 units.
		Ship.hullHealthCurrent = 5f;
		FireAt (Player.transform.position);
		Engine.Run (10);
	}

	static GameObject[] Enemies ()
	{
		// The asteroid also carries the "Enemy" tag; requiring an EnemyMover keeps it out of the
		// wave and ambush counts.
		return System.Array.FindAll (GameObject.FindGameObjectsWithTag ("Enemy"), g => g.GetComponent<EnemyMover> () != null);
	}

	static GameObject Untagged (string name)
	{
		// Array.Find yields null when nothing matches, which the clean-up test uses to see an
		// explosion gone.
		return System.Array.Find (GameObject.FindGameObjectsWithTag ("Untagged"), g => g.name == name);
	}

	static string Logged (System.Action play)
	{
		// Debug.Log writes through Console.WriteLine, so redirecting Console.Out captures the
		// game's log; the finally restores the real writer even if play throws.
		TextWriter console = System.Console.Out;
		StringWriter log = new StringWriter ();
		System.Console.SetOut (log);
		try {
			play ();
		} finally {
			System.Console.SetOut (console);
		}
		return log.ToString ();
	}

	static Vector3 Heading (float degrees)
	{
		// Measured clockwise from +z in the xz plane: 0 gives (0,0,1), 90 gives (1,0,0), 190 gives
		// about (−0.17,0,−0.98).
		return new Vector3 (System.MathF.Sin (degrees * System.MathF.PI / 180f), 0f, System.MathF.Cos (degrees * System.MathF.PI / 180f));
	}

	static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Compares by distance, so the tolerance bounds the whole error vector rather than each
		// component.
		Assert.True ((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void ShipFliesFacesItsCourseYawsAndHoldsThePlane ()
	{
		Input.SetAxis ("Horizontal", 1f);
		// Fifty steps of the 0.02 s fixedDeltaTime are one second of sideways thrust, after which
		// the ship must face +x.
		Engine.Run (50);
		Assert.True (Player.transform.position.x > 3f);
		Near (Heading (90f), Player.transform.forward);
		Input.ResetInputAxes ();
		// With no input for 100 steps the ship must slow almost to rest on its own.
		Engine.Run (100);
		Assert.True (Player.rigidbody.velocity.magnitude < 0.1f);

		Input.SetAxis ("Yaw", 1f);
		// Twenty-five steps are 0.5 s, in which the test expects 100° of yaw, taking the heading
		// from 90° to 190°.
		Engine.Run (25);
		Near (Heading (190f), Player.transform.forward);
		// Within 1.5 s of a yaw, and while strafing, the ship keeps its heading.
		Input.ResetInputAxes ();
		Input.SetAxis ("Vertical", 1f);
		Engine.Run (25);
		Input.SetAxis ("Strafe", 1f);
		Engine.Run (75);
		Near (Heading (190f), Player.transform.forward);
		Input.SetAxis ("Strafe", 0f);
		// By now 2 s have passed since the yaw, so releasing strafe ends the hold and the heading
		// must return to +z within one step.
		Engine.Run (1);
		Near (Vector3.forward, Player.transform.forward);

		// Lifted to y = 1 and set spinning, the ship is expected back at 0.8 and spinning less
		// after a single step.
		Player.rigidbody.position = new Vector3 (0f, 1f, 0f);
		Player.rigidbody.angularVelocity = new Vector3 (0f, 1f, 0f);
		Engine.Run (1);
		Assert.Equal (0.8f, Player.transform.position.y, 3);
		Assert.True (Player.rigidbody.angularVelocity.y < 1f);
	}

	[Fact]
	public void Fire1ShootsTheDefaultCannonAtItsRateAndFire2NeedsABoughtGun ()
	{
		BasicCannon cannon = (BasicCannon) Ship.weapon;
		Input.SetAxis ("Fire1", 1f);
		Input.SetAxis ("Fire2", 1f);
		// Shots at 0 s and 0.25 s fall inside 20 steps; a third would need 0.5 s.
		Engine.Run (20);
		GameObject[] bolts = GameObject.FindGameObjectsWithTag ("WeaponFire");
		// 0.4 s at one shot per 0.25 s; Fire2 has no gun yet.
		Assert.Equal (2, bolts.Length);
		// The ship faces +z at the start, so the bolt leaves at shotSpeed along z.
		Near (new Vector3 (0f, 0f, cannon.shotSpeed), bolts[0].rigidbody.velocity);
		Assert.Equal (cannon.baseDamage, bolts[0].GetComponent<WeaponFireDamage> ().GetDamage ());
		Assert.True (cannon.audio.isPlaying);
	}

	[Fact]
	public void BoltsAndRammingHurtTheShipUntilItDies ()
	{
		// One bolt brings the hull to 90, is removed on contact and leaves a single hit explosion.
		FireAt (Player.transform.position);
		Engine.Run (10);
		Assert.Equal (90f, Ship.hullHealthCurrent);
		Assert.Equal (90f, Hud.healthSlider.value);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("WeaponFire"));
		Assert.Equal (1, Count ("Untagged", "HitExplosion(Clone)"));

		// Dot(normal, relative velocity) x the other's mass: 10 x 1.
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (0f, 0f, 2.5f));
		// Closing at 10 along the contact normal with mass 1 gives 10 damage, taking 90 to 80
		// within three steps.
		enemy.rigidbody.velocity = new Vector3 (0f, 0f, -10f);
		Engine.Run (3);
		Assert.Equal (80f, Ship.hullHealthCurrent);
		Object.Destroy (enemy);
		Engine.Run (1);

		// A collider without a rigidbody counts the ship's own mass: 10 x 0.95 bleed x 1.
		GameObject rock = new GameObject ("Rock");
		rock.transform.position = new Vector3 (0f, 0f, 1f);
		rock.AddComponent<SphereCollider> ();
		// The rock has no rigidbody: speed 10, bled to 9.5, times the ship's mass 1 takes 80 to
		// 70.5.
		Ship.rigidbody.velocity = new Vector3 (0f, 0f, 10f);
		Engine.Run (1);
		Assert.Equal (70.5f, Ship.hullHealthCurrent, 3);
		Object.Destroy (rock);
		Ship.rigidbody.velocity = Vector3.zero;
		Engine.Run (1);

		// Two bolts in one step take one life; the ship's cannon goes with it.
		Ship.hullHealthCurrent = 5f;
		FireAt (Player.transform.position);
		FireAt (Player.transform.position);
		// Counted before the death, so a drop of one shows the ship's cannon destroyed along with
		// it.
		int cannons = Count ("Untagged", "DefaultCannon(Clone)");
		Engine.Run (10);
		Assert.True (Player == null);
		Assert.Equal (cannons - 1, Count ("Untagged", "DefaultCannon(Clone)"));
		Assert.Equal (1, Count ("Untagged", "Explosion(Clone)"));
		Assert.Equal ("Lives: 2", Hud.restartText.text);
	}

	[Fact]
	public void ALostLifeShowsKilledThenTheShipRespawnsAndIsFollowed ()
	{
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (30f, 0f, 0f));
		// Opened first so the test can see that respawning closes the panel.
		Level.shopPanel.SetActive (true);
		Kill ();
		Assert.Equal ("Lives: 2", Hud.restartText.text);
		// Fifty steps after death the HUD reads "Killed" with no ship; fifty more bring a new ship
		// that camera and enemy must follow, not the destroyed transform.
		Engine.Run (50);
		Assert.Equal ("Killed", Hud.gameOverText.text);
		Assert.True (Player == null);
		Engine.Run (50);
		Assert.NotNull (Player);
		Assert.Same (Player.transform, Camera.main.GetComponent<CameraFollow> ().target);
		Assert.Same (Player.transform, enemy.GetComponent<EnemyMover> ().player);
		Assert.False (Level.shopPanel.activeSelf);
		Engine.Run (50);
		Assert.Equal ("", Hud.gameOverText.text);
	}

	[Fact]
	public void TheLastLifeEndsTheGameAndRReloadsTheLevel ()
	{
		// Each round waits 110 steps, more than the 100 that respawning needs, so three rounds use
		// up all three lives.
		for (int life = 0; life < 3; life++) {
			Kill ();
			Engine.Run (110);
		}
		Assert.Equal ("Game Over!", Hud.gameOverText.text);
		Assert.Equal ("Press 'R' to Restart", Hud.restartText.text);
		Assert.True (Player == null);
		// A pressed key is down for the next frame only; two steps run before the rebuilt level's
		// HUD is read.
		Input.PressKey (KeyCode.R);
		Engine.Run (2);
		Assert.Equal ("Score: 0", Hud.scoreText.text);
		Assert.Equal ("Lives: 3", Hud.restartText.text);
		Assert.NotNull (Player);
	}

	[Fact]
	public void ShootingTheAsteroidScores ()
	{
		Input.SetAxis ("Fire1", 1f);
		// Forty steps of held fire must earn the asteroid's 10 points.
		Engine.Run (40);
		Assert.Equal ("Score: 10", Hud.scoreText.text);
	}

	[Fact]
	public void TheCameraKeepsItsOffsetAndIdlesWithoutATarget ()
	{
		// Taken at the start; after moving and 200 steps of rest the camera must sit at the new
		// position plus this same offset.
		Vector3 offset = Camera.main.transform.position - Player.transform.position;
		Input.SetAxis ("Horizontal", 1f);
		Engine.Run (50);
		Input.ResetInputAxes ();
		Engine.Run (200);
		Near (Player.transform.position + offset, Camera.main.transform.position, 0.1f);
		// One step lets the destroy take effect; from then on the camera without a target must not
		// move.
		Object.Destroy (Player);
		Engine.Run (1);
		Vector3 stays = Camera.main.transform.position;
		Engine.Run (10);
		Assert.Equal (stays, Camera.main.transform.position);
	}

	[Fact]
	public void BoltsOnAnEnemysInternalsHurtAndAngerItUntilItDies ()
	{
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (15f, 0f, 15f));
		// The struck enemy turns aggressive, and the test expects it then moving toward −z.
		FireAt (enemy.transform.position);
		Engine.Run (10);
		Assert.True (enemy.GetComponent<EnemyMover> ().aggressive);
		Assert.True (enemy.rigidbody.velocity.z < 0f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("WeaponFire"));
		Assert.Equal (1, Count ("Untagged", "HitExplosion(Clone)"));
		// 25 health, 10 a bolt: the third kills, and a fourth in the same step scores nothing more.
		FireAt (enemy.transform.position);
		Engine.Run (10);
		Assert.True (enemy != null);
		// Both land in one step: health runs 25, 15, 5, −5, and the fourth bolt must add no score
		// or explosion.
		FireAt (enemy.transform.position);
		FireAt (enemy.transform.position);
		Engine.Run (10);
		Assert.True (enemy == null);
		Assert.Equal ("Score: 20", Hud.scoreText.text);
		Assert.Equal (1, Count ("Untagged", "Explosion(Clone)"));
	}

	[Fact]
	public void TheAsteroidLetsIgnoredContactsPassAndDiesWithWhatElseHitsIt ()
	{
		GameObject asteroid = GameObject.FindWithTag ("Enemy");
		GameObject enemy = Spawn (EnemyPrefab, asteroid.transform.position);
		// Ship, enemy and asteroid overlap for two steps; all three must survive with no score, so
		// these contacts are ignored.
		Player.transform.position = asteroid.transform.position;
		Engine.Run (2);
		Assert.True (asteroid != null && enemy != null && Player != null);
		Assert.Equal ("Score: 0", Hud.scoreText.text);
		// The ship moves away first, so only the bolt decides the asteroid's fate.
		Player.transform.position = new Vector3 (10f, 0f, 0f);
		FireAt (asteroid.transform.position);
		Engine.Run (10);
		Assert.True (asteroid == null);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("WeaponFire"));
		Assert.Equal (1, Count ("Untagged", "Explosion(Clone)"));
		Assert.Equal ("Score: 10", Hud.scoreText.text);
	}

	[Fact]
	public void ThePlayerInAnEnemysRangeAngersItAndItChases ()
	{
		// Starting at z 8.5 and y 1, the enemy must be angry after one step and pulled to y 0.8
		// like the ship.
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (0f, 1f, 8.5f));
		EnemyMover mover = enemy.GetComponent<EnemyMover> ();
		mover.player = Player.transform;
		Engine.Run (1);
		Assert.True (mover.aggressive);
		Assert.Equal (0.8f, enemy.transform.position.y, 3);
		Engine.Run (50);
		Assert.True (enemy.transform.position.z < 8f);
		// A chasing enemy is expected at drag 20 and facing −z.
		Assert.Equal (20f, enemy.rigidbody.drag, 3);
		Near (Heading (180f), enemy.transform.forward, 0.05f);
	}

	[Fact]
	public void SpawnersSendWavesAndAmbushOnce ()
	{
		// Random mode: after startWait, an angry enemy within 5 of the spawner's x, after the player.
		Engine.Run (250);
		GameObject[] wave = Enemies ();
		Assert.Single (wave);
		Assert.InRange (wave[0].transform.position.x, -5f, 5f);
		Assert.Equal (40f, wave[0].transform.position.z);
		Assert.True (wave[0].GetComponent<EnemyMover> ().aggressive);
		Assert.Same (Player.transform, wave[0].GetComponent<EnemyMover> ().player);

		// Trigger mode: the player's first entry spawns two at the player + 4 x (spawner - player), given the player but calm.
		Player.transform.position = new Vector3 (17f, 0f, 0f);
		Engine.Run (1);
		// By the formula above, x 29 = 17 + 4 × 3, so the spawner sits 3 units past the player on
		// x.
		GameObject[] ambush = System.Array.FindAll (Enemies (), g => g.transform.position.x == 29f);
		Assert.Equal (2, ambush.Length);
		Assert.Equal (4f, ambush[1].transform.position.z);
		Assert.False (ambush[0].GetComponent<EnemyMover> ().aggressive);
		Assert.Same (Player.transform, ambush[0].GetComponent<EnemyMover> ().player);
		Player.transform.position = Vector3.zero;
		Engine.Run (1);
		// Leaving and entering again must spawn nothing: the wave's one and the ambush's two make
		// three.
		Player.transform.position = new Vector3 (17f, 0f, 0f);
		Engine.Run (1);
		Assert.Equal (3, Enemies ().Length);
	}

	[Fact]
	public void TheManagerSpawnsBesideThePlayerEverySpawnTime ()
	{
		// 750 steps are 15 s; the manager's enemy must be at (20,0,20), given the player but not
		// aggressive.
		Engine.Run (750);
		GameObject spawned = System.Array.Find (Enemies (), g => g.transform.position == new Vector3 (20f, 0f, 20f));
		Assert.NotNull (spawned);
		Assert.Same (Player.transform, spawned.GetComponent<EnemyMover> ().player);
		Assert.False (spawned.GetComponent<EnemyMover> ().aggressive);
		Object.Destroy (Player);
		// With the player destroyed, the manager's log must contain "no player".
		Assert.Contains ("no player", Logged (() => Engine.Run (750)));
	}

	[Fact]
	public void TheShopSellsTheSecondGunWhileThePlayerIsInside ()
	{
		// At x −16 the ship is inside the shop; buying there arms Fire2 with a gun whose bolt does
		// 30.
		Player.transform.position = new Vector3 (-16f, 0f, 0f);
		Engine.Run (1);
		Assert.True (Level.shopPanel.activeSelf);
		Level.station.BuyGun ();
		Input.SetAxis ("Fire2", 1f);
		Engine.Run (1);
		GameObject bolt = GameObject.FindWithTag ("WeaponFire");
		Assert.Equal (30f, bolt.GetComponent<WeaponFireDamage> ().GetDamage ());
		Player.transform.position = Vector3.zero;
		Engine.Run (1);
		Assert.False (Level.shopPanel.activeSelf);

		GameObject body = System.Array.Find (GameObject.FindGameObjectsWithTag ("ShopStation"), g => g.GetComponent<ShopStationBodyController> () != null);
		Vector3 start = body.transform.position;
		// Nudged 1 unit and turned 30°, the body must return to its start and face +z within 100
		// steps.
		body.transform.position = start + new Vector3 (1f, 0f, 0f);
		body.transform.rotation = Quaternion.Euler (new Vector3 (0f, 30f, 0f));
		Engine.Run (100);
		Near (start, body.transform.position);
		Near (Vector3.forward, body.transform.forward);
	}

	[Fact]
	public void TheStationLeadsItsShotsAtAMovingEnemyInItsRange ()
	{
		// Aimed at where it was, a bolt at 20 would miss by the 4 units that the enemy moves.
		GameObject enemy = Spawn (EnemyPrefab, new Vector3 (-25f, 0f, 12f));
		enemy.rigidbody.velocity = new Vector3 (6f, 0f, 0f);
		// The test counts aggression as the sign that a station shot hit the enemy.
		Engine.Run (40);
		Assert.True (enemy.GetComponent<EnemyMover> ().aggressive);
	}

	[Fact]
	public void TheTurretFiresTheCannonAndLaunchesShotsOnItsTimers ()
	{
		// A Bolt by step 50, an EnemyBolt only by 75 with the turret's audio playing, a second
		// Bolt by 125 travelling at 20 along +x.
		Engine.Run (50);
		Assert.Equal (1, Count ("WeaponFire", "Bolt(Clone)"));
		Assert.Equal (0, Count ("WeaponFire", "EnemyBolt(Clone)"));
		Engine.Run (25);
		Assert.Equal (1, Count ("WeaponFire", "EnemyBolt(Clone)"));
		Assert.True (Untagged ("Turret").GetComponent<AudioSource> ().isPlaying);
		Engine.Run (50);
		Assert.Equal (2, Count ("WeaponFire", "Bolt(Clone)"));
		Near (new Vector3 (20f, 0f, 0f), GameObject.FindWithTag ("WeaponFire").rigidbody.velocity);

		// The turret's cannon goes with it.
		int cannons = Count ("Untagged", "DefaultCannon(Clone)");
		Object.Destroy (Untagged ("Turret"));
		Engine.Run (1);
		Assert.Equal (cannons - 1, Count ("Untagged", "DefaultCannon(Clone)"));
	}

	[Fact]
	public void PiecesMoveSpinScrollAndAreCleanedUp ()
	{
		GameObject asteroid = GameObject.FindWithTag ("Enemy");
		Near (new Vector3 (0f, 0f, -0.5f), asteroid.rigidbody.velocity);
		Assert.True (asteroid.rigidbody.angularVelocity.magnitude > 0f);
		GameObject bolt = Spawn (((BasicCannon) Ship.weapon).shot, new Vector3 (5f, 1f, 5f));
		// A mover with a target heads for it.
		Mover homing = Spawn (((BasicCannon) Ship.weapon).shot, new Vector3 (10f, 0f, 0f)).GetComponent<Mover> ();
		// The target lies straight ahead on z, so at speed 20 the velocity becomes (0,0,20) in one
		// step.
		homing.target = new GameObject ("Target").transform;
		homing.target.position = new Vector3 (10f, 0f, 10f);
		homing.speed = 20f;
		Spawn (Ship.playerExplosion, Vector3.zero);
		Spawn (Ship.hitExplosion, Vector3.zero);
		Engine.Run (1);
		Assert.Equal (0.8f, bolt.transform.position.y, 3);
		Near (new Vector3 (0f, 0f, 20f), homing.rigidbody.velocity);
		Object.Destroy (homing.gameObject);
		Engine.Run (25);
		// After 26 steps the hit explosion is gone but the ship explosion remains; after 51 both
		// are.
		Assert.Null (Untagged ("HitExplosion(Clone)"));
		Assert.NotNull (Untagged ("Explosion(Clone)"));
		Engine.Run (25);
		Assert.Null (Untagged ("Explosion(Clone)"));
		// The background drifts back at 0.25 units/s and wraps every 30 units, which Mathf.Repeat
		// mirrors.
		Assert.Equal (Mathf.Repeat (Time.time * -0.25f, 30f), Untagged ("Background").transform.position.z, 3);

		// Moved to z 70, the asteroid must be gone after one step.
		asteroid.transform.position = new Vector3 (0f, 0f, 70f);
		Engine.Run (1);
		Assert.True (asteroid == null);
	}

	[Fact]
	public void TheHudShowsScoreLivesAndABarThatIsRedAt40AndBelow ()
	{
		Assert.Equal ("Score: 0", Hud.scoreText.text);
		Assert.Equal ("Lives: 3", Hud.restartText.text);
		Assert.Equal ("", Hud.gameOverText.text);
		Color normal = Hud.healthSliderImage.color;
		// From 50, one bolt leaves 40, the red threshold; SetHealth(41) then shows the normal
		// color returns above 40.
		Ship.hullHealthCurrent = 50f;
		FireAt (Player.transform.position);
		Engine.Run (10);
		Assert.Equal (40f, Hud.healthSlider.value);
		Assert.Equal (Color.red, Hud.healthSliderImage.color);
		Hud.SetHealth (41f);
		Assert.Equal (normal, Hud.healthSliderImage.color);
	}

	[Fact]
	public void InterceptAimsWhereAShotMeetsAMovingTarget ()
	{
		// Solving |(10,0,t)| = 2t gives 100 + t² = 4t², so t = √(100/3) ≈ 5.77; the aim is the
		// target at that time, 2t from the shooter.
		Vector3 aim = BasicCannon.FirstOrderIntercept (Vector3.zero, Vector3.zero, 2f, new Vector3 (10f, 0f, 0f), new Vector3 (0f, 0f, 1f));
		Assert.Equal (5.77f, aim.z, 2);
		Assert.Equal (aim.z, aim.magnitude / 2f, 3);
	}

	[Theory]
	[InlineData (0f, 0f, 1f, 0f)] // a still target: aim at it
	[InlineData (-2f, 0f, 2f, 2.5f)] // equal speeds, closing: the linear case
	[InlineData (2f, 0f, 2f, 0f)] // equal speeds, going away: not back in time
	[InlineData (-3f, 0f, 1f, 2.5f)] // a faster target closing: the earlier of two roots
	[InlineData (0f, 3f, 1f, 0f)] // a faster target crossing: no root
	public void InterceptTimeBranches (float vx, float vz, float shotSpeed, float expected)
	{
		// The expected times solve |P + V t| = s t with P = (10,0,0): equal speeds cancel t², so t
		// = −100/(2·P·V) = 2.5; at speed 1 closing at 3, 8t² − 60t + 100 = 0 gives 2.5 or 5.
		Assert.Equal (expected, BasicCannon.FirstOrderInterceptTime (shotSpeed, new Vector3 (10f, 0f, 0f), new Vector3 (vx, 0f, vz)), 3);
	}

	[Fact]
	public void TheShipsCannonIsAnUpgradeableWeaponThatLogsItsLevel ()
	{
		WeaponUpgradeable cannon = (WeaponUpgradeable) Ship.weapon;
		// Upgrade reports through Debug.Log, which Logged captures.
		Assert.Contains ("upgrade: Level2", Logged (() => cannon.Upgrade (UpgradeLevel.Level2)));
	}
}

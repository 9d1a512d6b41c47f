/*
 * Drives the player ship. Each frame it reads the fire buttons, and each physics step it pushes,
 * turns and yaws the Rigidbody. Hull health falls from weapon-fire triggers and from collisions
 * scaled by impact speed and mass. Each change is sent to the HUD, and the hit that crosses zero
 * spawns an explosion, tells GameController and destroys the ship. Start must run first: it fills
 * health, finds the game and HUD controllers by tag and attaches the default cannon as a child.
 */
using UnityEngine;

/// <summary>
/// Serializable so the x/z limits can be edited in the inspector as a field of the component.
/// </summary>
[System.Serializable]
public class Boundary {
	public float xMin, xMax, zMin, zMax;
}

public class PlayerController : MonoBehaviour {
	GameController gameController;
	HudController hudController;

	Vector3 movement;

	public float speed;
	public float tilt;
	public Boundary boundary;
	public GameObject shot;	
	public GameObject shot2;	
	public Transform shotSpawn;
	
	public Weapon weapon;
	public Weapon weapon2;


	/// <summary>
	/// Starts at hullHealth in Start and can go below zero.
	/// </summary>
	public float hullHealthCurrent;	
	/// <summary>
	/// Used as a Lerp factor after multiplying by Time.deltaTime; at 50 with a 0.02 s step the
	/// factor is 1, so the ship faces its movement direction within one step.
	/// </summary>
	public float turnSmoothing = 50.0f;
	/// <summary>
	/// Velocity is multiplied by this every physics step; with no input, 0.95 leaves about 36% of
	/// the speed after 20 steps.
	/// </summary>
	public float velocityBleed = 0.95f;

	/// <summary>
	/// Set far in the past so auto-turning works from the start; YawRotate updates it.
	/// </summary>
	float lastYawTime = -99999.0f;

	public float hullHealth = 100.0f;	
	public GameObject playerExplosion;
	public GameObject hitExplosion;

	// Use this for initialization
	void Start () {
		hullHealthCurrent = hullHealth;

		gameController = this.GetController<GameController>("GameController");
		if (gameController == null)
		{
			Debug.Log ("Cannot find 'GameController' script");
		}
		
		hudController = this.GetController<HudController>("Hud");
		hudController.SetHealth (hullHealthCurrent);
		if (hudController == null)
		{
			Debug.Log ("Cannot find 'hudController' script");
		}
		
		// Instantiates the named prefab from Resources; parenting it to the ship makes the cannon
		// follow the ship.
		weapon = WeaponFactory.GetWeapon<BasicCannon>("DefaultCannon");
		((Component) weapon).transform.parent = transform;
	}

	/// <summary>
	/// Returns null when no object has the tag or that object has no T component.
	/// </summary>
	T GetController<T>(string tag) where T : Component
	{
		T retVal = null;
		GameObject go = GameObject.FindWithTag(tag);
		if (go != null) {
			retVal = go.GetComponent<T>();
		}
		return retVal;
	}

	// Update is called once per frame, use this for firing rather than Fixed frame
	void Update () {
		// Held buttons report true every frame, so firing repeats at the weapon's own rate limit.
		if (Input.GetButton("Fire1")) {
			weapon.Shoot(shotSpawn);
		}
		// don't always have second weapon even if defined in scene :/
		if (Input.GetButton("Fire2") && weapon2 != null) {
			weapon2.Shoot(shotSpawn);
		}
	}

	void FixedUpdate()
	{
		float moveHorizontal = Input.GetAxis ("Horizontal");
		float moveVertical = Input.GetAxis ("Vertical");

		float rotate = Input.GetAxis ("Yaw");
		bool strafe = Input.GetButton ("Strafe");


		// Order per step: push, auto-turn, manual yaw, spin damping, then pulling y back toward 0.
		Move (moveHorizontal, moveVertical);
		RotatingTowardsMovement(moveHorizontal, moveVertical, strafe);
		YawRotate (rotate);
		CalmAngularSpinning ();

		FixYMovement ();
	}

	/// <summary>
	/// Lerping by deltaTime removes that fraction of the spin each step, for example 2% at 0.02 s.
	/// </summary>
	void CalmAngularSpinning() {
		// spinning after collision, its a little annoying so calm it down
		rigidbody.angularVelocity = Vector3.Lerp (rigidbody.angularVelocity, Vector3.zero, Time.deltaTime);
	}
	void FixYMovement() {
		if (rigidbody.position.y < -0.1f || rigidbody.position.y > 0.1f) {
			rigidbody.position = Vector3.Lerp (rigidbody.position, new Vector3 (rigidbody.position.x, 0.0f, rigidbody.position.z), 0.2f);
		}
	}

	void Move(float h, float v) {
		Vector3 movement = new Vector3 (h, 0, v);
		rigidbody.AddForce (movement * speed);

		// Prevent drifting into infinity by constantly slowing down a bit
		rigidbody.velocity *= velocityBleed;
	}

	void RotatingTowardsMovement(float horizontal, float vertical, bool strafing) {
		if (!strafing) {
			if (horizontal != 0.0f || vertical != 0.0f) {
				// After a manual yaw, auto-turning waits 1.5 s so it does not undo the player's
				// heading.
				if (Time.time - lastYawTime >= 1.5) {
					Vector3 v2 = new Vector3 (horizontal, 0, vertical);
					if (v2 != Vector3.zero) {
						Quaternion newRot = Quaternion.LookRotation (v2, Vector3.up);
						Quaternion wantedRotation = Quaternion.Lerp (rigidbody.rotation, newRot, turnSmoothing * Time.deltaTime);
						rigidbody.MoveRotation (wantedRotation);
					}
				}
			}
		}
	}

	void YawRotate(float rotate) {
		// Degrees per second at full axis; an axis of 0.5 turns 100°/s, or 2° per 0.02 s step.
		float power = 200;
		if (rotate != 0.0f) {
			Vector3 yawVec = new Vector3 (0.0f, rotate * power, 0.0f);
			Quaternion subquat = Quaternion.Euler (yawVec * Time.deltaTime);
			rigidbody.MoveRotation (rigidbody.rotation * subquat);
			lastYawTime = Time.time;
		}
	}

	void OnTriggerEnter(Collider other) {
		// These trigger tags neither damage the ship nor spawn a hit effect.
		if (other.tag == "Boundary" || other.tag == "EnemySpawnPoints" || other.tag == "EnemyInternals" || other.tag == "ShopStation") {
			return;
		}
		if (other.tag == "WeaponFire") {
			Debug.Log ("weap hit player - this: " + GetInstanceID () + this + " TAG: [" + tag + "] other: " + other + other.GetInstanceID() + " TAG: [" + other.tag + "]");
			// Damage comes from the weapon that fired the shot, and the shot is destroyed so it
			// counts once.
			UpdateDamage(other.gameObject.GetComponent<WeaponFireDamage>().GetDamage(), other.rigidbody.position);
			Destroy (other.gameObject);
		}
		// Every trigger that was not skipped, weapon fire included, spawns the hit effect halfway
		// between the ship and the other object.
		Instantiate(hitExplosion, Vector3.Lerp(this.transform.position, other.transform.position, 0.5f), other.transform.rotation);
	}

	void UpdateDamage(float damage, Vector3 position) {
		// The HUD receives the raw value, so it can show zero or less.
		hullHealthCurrent -= damage;
		hudController.SetHealth(hullHealthCurrent);
		// Death triggers only on the hit that takes the hull to 0 or below, as Destroy waits for the
		// end of the frame and later hits in that frame still arrive.
		if (hullHealthCurrent <= 0 && hullHealthCurrent + damage > 0)
		{
			Instantiate(playerExplosion, position, Quaternion.identity);
			gameController.Killed();
			Destroy(this.gameObject);
		}
	}

	// when 2 colliders hit/touch
	void OnCollisionEnter(Collision collision) {
		
		int count = 0;
		Vector3 averageNormal = new Vector3(0, 0, 0);
		Vector3 relativeVelo = Vector3.zero;
		Vector3 contactPoint = Vector3.zero;
		foreach (ContactPoint contact in collision.contacts) {
			count++;
			averageNormal += contact.normal;
			// The same relative velocity is added once per contact, so the average below equals
			// collision.relativeVelocity.
			relativeVelo += collision.relativeVelocity;
			contactPoint = contact.point;
			Debug.DrawRay (contact.point, contact.normal, Color.red);
		}
		
		averageNormal /= count;
		relativeVelo /= count;
		
		// Uses the other body's mass, or the ship's own against something without a Rigidbody. A
		// negative dot product gives no damage.
		float mass = collision.rigidbody != null ? collision.rigidbody.mass : rigidbody.mass;
		// Example: normal (0,0,1), relative velocity (0,0,3), mass 2 gives 6 damage.
		float multiplier = Mathf.Max (0f, Vector3.Dot (averageNormal, relativeVelo)) * mass ;
		
		Debug.Log("coll: " + collision.relativeVelocity + " | " + collision.relativeVelocity.magnitude + " | " + mass + " ||| " + averageNormal + " | " + relativeVelo + " | " + multiplier);
		
		// Collision damage takes the same path as weapon hits, so a crash can also destroy the
		// ship.
		UpdateDamage (multiplier, contactPoint);

	}
}

/*
 * Fires shot prefabs under a rate limit, either along the spawn point's facing or aimed at a
 * predicted intercept point on a moving target. Both firing paths clone the shot, give its Mover
 * the cannon's shotSpeed and hand the cannon to the clone's WeaponFireDamage, so a hit can ask for
 * damage later. One nextFire timestamp throttles Shoot and ShootAt together. FirstOrderIntercept
 * turns positions and velocities into an aim point, using FirstOrderInterceptTime to solve for the
 * time of impact.
 */
using UnityEngine;

public class BasicCannon : MonoBehaviour, Upgradeable, Weapon, WeaponUpgradeable {

	public GameObject shot;
	/// <summary>
	/// Minimum seconds between shots; at 0.2, a shot at time 3.0 blocks the next one until
	/// Time.time passes 3.2.
	/// </summary>
	public float fireRate = 0.2f;
	/// <summary>
	/// Earliest time after which another shot may leave; starts at 0 and is shared by both firing
	/// methods.
	/// </summary>
	float nextFire;
	/// <summary>
	/// The same value sets the shot's speed and feeds the intercept solve, so the lead matches how
	/// fast the shot really flies.
	/// </summary>
	public float shotSpeed;

	public float baseDamage = 10.0f;
	public int basePrice = 50;

	// Use this for initialization
	void Start () 
	{
	}


	public void Shoot(Transform shotSpawn) 
	{
		if (Time.time > nextFire) 
		{
			nextFire = Time.time + fireRate;
			// The fields below are set straight after cloning, before the clone's Mover.Start
			// reads speed to set its velocity.
			GameObject clone = GameObject.Instantiate(shot, shotSpawn.position, shotSpawn.rotation) as GameObject;
			Mover mover = clone.GetComponent<Mover>();
			mover.speed = shotSpeed;
			WeaponFireDamage fireDmg = clone.GetComponent<WeaponFireDamage>();
			// The shot keeps a reference to this cannon, so its damage is read from baseDamage
			// when it hits, not when it was fired.
			fireDmg.weapon = this;

			audio.Play ();
		}
	}

	public void ShootAt(Transform shotSpawn, Rigidbody target, Rigidbody from) 
	{
		if (Time.time > nextFire) 
		{
			nextFire = Time.time + fireRate;
			GameObject clone;

			if (target != null) {
				// Shooter velocity is passed as zero, so the lead depends only on the target's
				// motion.
				Vector3 calc = FirstOrderIntercept (shotSpawn.position, Vector3.zero
				             , shotSpeed, target.position, target.rigidbody ? target.rigidbody.velocity : Vector3.zero);
			
				Debug.DrawRay (shotSpawn.position, calc - shotSpawn.position, Color.red, 1f);

				// Turns the shot toward the aim point; Mover.Start then launches it along that
				// forward direction.
				Quaternion rot = Quaternion.LookRotation (calc-shotSpawn.position, Vector3.up);

				clone = GameObject.Instantiate(shot, shotSpawn.position, rot) as GameObject;
	   
			} else {
				clone = GameObject.Instantiate(shot, shotSpawn.position, shotSpawn.rotation) as GameObject;
			
			}

			Mover mover = clone.GetComponent<Mover>();
			mover.speed = shotSpeed;
			WeaponFireDamage fireDmg = clone.GetComponent<WeaponFireDamage>();
			fireDmg.weapon = this;
			audio.Play ();
		}
	}

	public float GetBaseDamage() {
		return baseDamage;
	}

	public int GetBasePrice() {
		return basePrice;
	}

	public void Upgrade(UpgradeLevel upgradeLevel) {
		Debug.Log ("upgrade: " + upgradeLevel);
	}

	public static Vector3 FirstOrderIntercept
		(
			Vector3 shooterPosition,
			Vector3 shooterVelocity,
			float shotSpeed,
			Vector3 targetPosition,
			Vector3 targetVelocity
		)
	{
		Vector3 targetRelativePosition = targetPosition - shooterPosition;
		Vector3 targetRelativeVelocity = targetVelocity - shooterVelocity;
		float t = FirstOrderInterceptTime	
			(
				shotSpeed,
				targetRelativePosition,
				targetRelativeVelocity
			);
		// Advances the target along its relative velocity by t; when t is 0 this is the target's
		// current position.
		return targetPosition + t*(targetRelativeVelocity);
	}
	
	//Get the earliest time to intercept
	public static float FirstOrderInterceptTime
		(
			float shotSpeed,
			Vector3 targetRelativePosition,
			Vector3 targetRelativeVelocity
		)
	{
		// A nearly still target (relative speed under about 0.03) gives time 0, so the cannon aims
		// where it is.
		float velocitySquared = targetRelativeVelocity.sqrMagnitude;
		if(velocitySquared < 0.001f)
			return 0f;
		
		// Coefficients of |P + Vt|² = (s·t)², which expands to (V·V − s²)t² + 2(V·P)t + P·P = 0.
		float a = velocitySquared - shotSpeed * shotSpeed;
		
		//handle similar velocities
		if (Mathf.Abs(a) < 0.001f)
		{
			// With matching speeds the equation becomes linear, giving t = −P·P / (2V·P); this is
			// positive only for an approaching target, and a negative value is clamped to 0.
			float t = -targetRelativePosition.sqrMagnitude/
				(
					2f*Vector3.Dot
					(
						targetRelativeVelocity,
						targetRelativePosition
					)
				);
			return Mathf.Max(t, 0f); //don't shoot back in time
		}
		
		float b = 2f*Vector3.Dot(targetRelativeVelocity, targetRelativePosition);
		float c = targetRelativePosition.sqrMagnitude;
		// Example: target at (10,0,0) moving (0,0,5), shotSpeed 10. Then a = −75, b = 0, c = 100
		// and the determinant is 30000 (root about 173.2). That gives t1 ≈ −1.155 and t2 ≈ 1.155,
		// so t2 is used and the aim point is (10,0,5.77).
		float determinant = b*b - 4f*a*c;
		
		if (determinant > 0f)
		{ //determinant > 0; two intercept paths (most common)
			// Which root is larger depends on the sign of a, so both roots are tested instead of
			// assuming an order.
			float t1 = (-b + Mathf.Sqrt(determinant))/(2f*a);
			float t2 = (-b - Mathf.Sqrt(determinant))/(2f*a);
			if (t1 > 0f)
			{
				if (t2 > 0f)
					return Mathf.Min(t1, t2); //both are positive
				else
					return t1; //only t1 is positive
			}
			else
				return Mathf.Max(t2, 0f); //don't shoot back in time
		}
		else if(determinant < 0f) //determinant < 0; no intercept path
			return 0f;
		else //determinant = 0; one intercept path, pretty much never happens
			return Mathf.Max(-b/(2f*a), 0f); //don't shoot back in time
	}

	// unused
	static Vector3 CalculateLead(Rigidbody target, Vector3 startPosition, Vector3 targetVelocity, float projectileSpeed)
	{
		Vector3 targetHeading = targetVelocity;
		Vector3 targetToStart = target.position - startPosition;
		
		float a = targetHeading.sqrMagnitude - projectileSpeed * projectileSpeed;
		float b = 2f * Vector3.Dot(targetToStart, targetHeading);
		float c = targetToStart.sqrMagnitude;
		
		if (a >= 0) {
			// No solution exists
			// In general you should try to avoid this case happening
			Debug.LogError ("No solution exists");
			return target.position;
		}

		float d = Mathf.Sqrt( b * b - 4 * a * c);

		float time1 = (-b + d) / (2 * a);
		float time2 = (-b - d) / (2 * a);

		float fastestTime = (time1 < 0) ? time2 : time1;
		return target.position + targetHeading * fastestTime;
	}
}

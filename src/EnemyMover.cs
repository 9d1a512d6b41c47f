/*
 * Moves an enemy rigidbody on the XZ plane. On each physics step, if the enemy is aggressive and
 * has a player, it pushes toward the player with a force that grows with distance, sets drag to
 * cap speed, scales the velocity down and turns toward the player. Every step also pulls y back
 * toward zero and damps spin. DestroyByContact, the spawners or the SetAggressiveOn message set
 * aggressive.
 */
using UnityEngine;

public class EnemyMover : MonoBehaviour
{
	public Transform player;
	
	public float speed = 1;
	public float maxSpeed = 5;
	public float velocityBleed = 0.9f;
	public float turnSmoothing;
	
	
	public bool aggressive;

	void Awake ()
	{
		
	}
	
	void FixedUpdate ()
	{
		if(aggressive && player != null){
			Vector3 targetDirection = player.position - transform.position;

			MoveWithForce (targetDirection);
			RotateTowardsPlayer (targetDirection);
		}
		FixYMovement();
		CalmAngularSpinning ();
		
	}
	
	private void RotateTowardsPlayer(Vector3 targetDirection){
		if(targetDirection != Vector3.zero){
			Quaternion targetRotation = Quaternion.LookRotation (targetDirection, Vector3.up);
			var newRotation = Quaternion.Lerp (rigidbody.rotation, targetRotation, turnSmoothing * Time.deltaTime);
			rigidbody.MoveRotation (newRotation);
		}
	}

	private void MoveWithForce(Vector3 targetDirection){
		rigidbody.AddForce (targetDirection * speed);
		ClampSpeed ();
		BleedVelocity (velocityBleed);
	}
	
	private void BleedVelocity(float velocityBleed){
		rigidbody.velocity = rigidbody.velocity * velocityBleed;
	}
	
	private void MoveWithVelocity(Vector3 targetDirection){
		rigidbody.velocity = targetDirection.normalized * speed;
		ClampSpeed ();
	}
	
	private void ClampSpeed(){
		float reachMax = 10.0f;
		float reachTime = 0.3f; //seconds
		
		// k = 10 / 0.3 ≈ 33.3, so with a 0.02 s fixed step drag = 33.3 / 1.67 ≈ 20.
		float k = reachMax / reachTime;
		
		rigidbody.drag = k / (k * Time.fixedDeltaTime + 1);
	}
	
	private void CalmAngularSpinning(){
		rigidbody.angularVelocity = Vector3.Lerp (rigidbody.angularVelocity, Vector3.zero, Time.deltaTime);
	}
	
	private void FixYMovement(){
		// Outside ±0.1, the height moves 20% of the way to zero each step, so y 1 becomes 0.8.
		if (rigidbody.position.y < -0.1 || rigidbody.position.y > 0.1)
		{
			rigidbody.position = Vector3.Lerp (rigidbody.position,
			                                   new Vector3 (rigidbody.position.x, 0.0f, rigidbody.position.z),
			                                   0.2f);
		}
	}

	
	private void SetAggressiveOn(){
		aggressive = true;
	}
}

/*
 * Gives a body a one-time Rigidbody velocity at Start, along its forward facing or toward a set
 * target. When fixY is set, each physics step pulls it back toward the y = 0 plane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mover : MonoBehaviour {

	public float speed;
	public Transform target;
	public bool fixY;

	// Use this for initialization
	void Start () {
		if (target == null) {
			rigidbody.velocity = transform.forward * speed;
		} else {
			rigidbody.velocity = (target.position - transform.position).normalized * speed;
		}
	}

	IEnumerator EnableColliderLater() {
		yield return new WaitForSeconds(0.14f);
		Debug.Log ("enabling collider");
		Collider c = gameObject.GetComponent<Collider>();
		c.enabled = true;
	}

	void FixedUpdate() {
		if (fixY) {
			FixYMovement ();
		}
	}

	void FixYMovement() {
		// Outside ±0.1 the body moves 20% of the way to y = 0 each step; y = 1 becomes 0.8.
		if (rigidbody.position.y < -0.1f || rigidbody.position.y > 0.1f) {
			rigidbody.position = Vector3.Lerp (rigidbody.position, new Vector3 (rigidbody.position.x, 0.0f, rigidbody.position.z), 0.2f);
		}
	}
}

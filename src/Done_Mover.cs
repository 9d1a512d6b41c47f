/*
 * Sets one constant rigidbody velocity along the object's forward direction at start.
 */
using UnityEngine;

public class Done_Mover : MonoBehaviour
{
	public float speed;

	void Start ()
	{
		rigidbody.velocity = transform.forward * speed;
	}
}

/*
 * Keeps the camera at its starting offset from the target and eases it toward that spot on each
 * physics step.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;
	private Vector3 offset;
	public float smoothing = 5f;
	// Use this for initialization
	void Start ()
	{
		offset = transform.position - target.position;
	}
	
	void FixedUpdate ()
	{
		// Skipped while the target is destroyed or unset, such as between lives.
		if(target != null){
			Vector3 destination = target.position + offset;
			transform.position = Vector3.Lerp(transform.position, destination, smoothing*Time.deltaTime);
		}
	}
}

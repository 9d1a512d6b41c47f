/*
 * Destroys the object of any collider as soon as it leaves this trigger volume.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
	void OnTriggerExit (Collider other) 
	{
		Destroy(other.gameObject);
	}
}

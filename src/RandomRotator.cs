using UnityEngine;

public class RandomRotator : MonoBehaviour {

	public float tumble;

	// Use this for initialization
	void Start () {
		// Sets spin once; tumble of 0 leaves the object not rotating.
		rigidbody.angularVelocity = Random.insideUnitSphere * tumble;
	}
}

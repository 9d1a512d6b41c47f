/*
 * When the player enters this trigger, sends SetAggressiveOn up the parent chain, where EnemyMover
 * starts the chase.
 */
using UnityEngine;

public class EnemyAgressionController : MonoBehaviour
{
	void OnTriggerEnter(Collider other){
		Debug.Log("EnemyAgressionController entered " + "this: " + GetInstanceID() + this + " other: "+other+other.GetInstanceID());
		if(other.tag == "Player"){
			//activate enemy aggressive
			SendMessageUpwards("SetAggressiveOn");
		}
	}
}

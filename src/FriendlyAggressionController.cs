/*
 * While an enemy stays inside this trigger, sends FireOn with it up the parent chain.
 */
using UnityEngine;

public class FriendlyAggressionController : MonoBehaviour
{
	void OnTriggerStay(Collider other){
		if(other.tag == "Enemy"){
			SendMessageUpwards("FireOn", other.gameObject);
		}
	}
}

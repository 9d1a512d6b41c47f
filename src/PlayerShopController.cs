/*
 * Shows the panel while the player is inside this trigger and hides it when the player leaves.
 */
using UnityEngine;

public class PlayerShopController : MonoBehaviour
{
	public GameObject panel;

	void OnTriggerEnter(Collider otherCollider){
		if(otherCollider.tag == "Player"){
			panel.SetActive(true);
		}
	}
	
	void OnTriggerExit(Collider otherCollider){
		if(otherCollider.tag == "Player"){
			panel.SetActive(false);
		}
	}
}

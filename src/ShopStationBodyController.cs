/*
 * Springs the body back to the position and rotation it had at start. Each physics step closes a
 * Time.deltaTime*3 fraction of the gap, so a 0.02 s step closes 6%.
 */
using UnityEngine;

public class ShopStationBodyController : MonoBehaviour
{
	private Vector3 startPosition;
	private Quaternion startRotation;

	void Start ()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}


	void Update ()
	{
	}
	
	void FixedUpdate(){
		
		if(transform.position != startPosition){
			transform.position = Vector3.Lerp(transform.position, startPosition, Time.deltaTime*3f);
		}
		if(Quaternion.Angle(transform.rotation, startRotation) != 0){
			transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, Time.deltaTime*3f);
		}
	}
}

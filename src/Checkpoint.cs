/*
 * When a CarCollider enters, sends this transform upward to ReachCheckpoint.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	void OnTriggerEnter ( Collider other ){
		
		if( other.gameObject.tag == "CarCollider" ){
			
			other.gameObject.SendMessageUpwards("ReachCheckpoint", transform);
			
		}
	}
}

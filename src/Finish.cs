/*
 * Ends the level when a CarCollider enters this trigger; the controller ignores repeated hits.
 */
using UnityEngine;

public class Finish : MonoBehaviour {

	void OnTriggerEnter ( Collider other ){
		
		if( other.tag == "CarCollider" ){
			
			GameObject go = GameObject.FindGameObjectWithTag("MAIN");
			
			go.GetComponent<GameController>().FinishLine();
		}
	}
	
}

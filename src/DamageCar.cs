/*
 * Ends the current drift run whenever this trigger meets a World or TrafficCar collider, using the
 * game controller cached from the MAIN object at start.
 */
using UnityEngine;

public class DamageCar : MonoBehaviour {
	
	private GameController gameCtrl;
	
	void Start () {
	
		gameCtrl = GameObject.FindGameObjectWithTag ("MAIN").GetComponent<GameController>();
		
	}

	void OnTriggerEnter (Collider other) {
	
		if (other.tag == "World" || other.tag == "TrafficCar") { 
			
			gameCtrl.ResetDriftPoints();
			
			
		}
	
	}

}

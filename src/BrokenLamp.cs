/*
 * Makes every child of this object flicker forever: off, on, off and on in quick random steps,
 * then a steady lit spell. Only the children are toggled, so this component and its coroutine keep
 * running.
 */
using UnityEngine;
using System.Collections;

public class BrokenLamp : MonoBehaviour {

	void Start () {
	
		StartCoroutine("Blinking");

	}
	
	void Update () {
	
	}
	
	IEnumerator Blinking() {
		
		while (true) {

			foreach (Transform child in transform) {
				
				child.gameObject.SetActive(false);
			}

			yield return new WaitForSeconds(Random.Range(0,0.2f));

			
			foreach (Transform child in transform) {
				
				child.gameObject.SetActive(true);
			}

			yield return new WaitForSeconds(Random.Range(0,0.2f));


			foreach (Transform child in transform) {
				
				child.gameObject.SetActive(false);
			}
			
			yield return new WaitForSeconds(Random.Range(0,0.2f));

			
			foreach (Transform child in transform) {
				
				child.gameObject.SetActive(true);
			}
			
			// The float overload of Random.Range keeps the lamp lit for 1 to 5 seconds before the
			// next flicker, after quick steps of 0 to 0.2 seconds each.
			yield return new WaitForSeconds(Random.Range(1f,5f));

		}
		
	}
}

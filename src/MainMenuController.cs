/*
 * Drives the main menu, where each button handler loads a named scene, opens a link or quits. The
 * store and social links open only when their strings are not empty, and otherwise a message is
 * logged. On start, a coroutine reveals the menu buttons one by one, then the rate button and all
 * social buttons together.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour {

	public string playLevel;
	public string freeRideLevel;
	public string exitLevel;
	public string garageLevel;
	public string bundleIdentifier;
	public string vkLink;
	public string fbLink;
	public string moreGamesLink;
	
	public GameObject[] menuBtns;
	public GameObject btnRate;
	public GameObject[] btnSocial;
	
	void Start () {

		StartCoroutine ("BtnEffect");

	}
	
	// Play button clicked
	public void OnBtnPlay () {

		Application.LoadLevel(playLevel);

	}

	// More Games clicked
	public void OnBtnMore () {

		Application.OpenURL(moreGamesLink);

	}


	// Rate this game clicked
	public void OnBtnRate () {

		if (bundleIdentifier != string.Empty && 
		    !bundleIdentifier.Equals(string.Empty)) {

			// Builds the Google Play store page address from the bundle identifier.
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
		} else {

			Debug.Log ("Google Play Game Link not defined");
		}
	}

	
	// Garage button clicked
	public void OnBtnGarage () {
		
		Application.LoadLevel (garageLevel);
		
	}

	// Exit button clicked
	public void OnBtnExit () {

		// Application.Quit has no effect in the editor.
		Application.Quit();
	}

	// Free Ride button clicked
	public void OnBtnFreeRide () {

		Application.LoadLevel (freeRideLevel);

	}
	
	// Vkontakte button clicked
	public void OnBtnVk () {

		if (vkLink != string.Empty && 
		    !vkLink.Equals(string.Empty)) {
			
			Application.OpenURL(vkLink);

		} else {
			
			Debug.Log ("VK Link not defined");
		}
		
	}
	
	// Facebook button clicked
	public void OnBtnFb () {

		if (fbLink != string.Empty && 
		    !fbLink.Equals(string.Empty)) {
			
			Application.OpenURL(fbLink);

		} else {
			
			Debug.Log ("FB Link not defined");
		}

	}

	IEnumerator BtnEffect() {


		// Buttons appear one every 0.25 seconds, so with four buttons the last appears at 1 second
		// and the rate button at 1.25.
		foreach (GameObject item in menuBtns) {

			yield return new WaitForSeconds (0.25f);

			item.SetActive(true);

		}

		yield return new WaitForSeconds (0.25f);
		
		btnRate.SetActive(true);


		// The social buttons appear together, with no wait between them.
		foreach (GameObject item in btnSocial) {
			
			item.SetActive(true);
			
			
		}

		
	}
	
}

/*
 * Sets up one level-select button. A locked level opens once PlayerPrefs holds 1 under
 * openingLevelName plus "Complete", which a level writes when it is won. The child named "Lock"
 * and the button's interactable state follow the lock, and a press is passed to the MAIN object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {

	public string levelName;
	public bool isLocked;
	public string openingLevelName;

	void Start () {
	
		if (isLocked) {
			
			int openLevel = 0;
			
			if (PlayerPrefs.HasKey(openingLevelName+"Complete")) {
				
				openLevel = PlayerPrefs.GetInt(openingLevelName+"Complete"); 

			}
			
			if (openLevel == 1) {
				
				isLocked = false;
				
			}
			
			else {
				
				isLocked = true;
				
			}
			
		}

		foreach (Transform child in transform) {
		
			if (child.gameObject.name == "Lock") {
			
				child.gameObject.SetActive(isLocked);

			}
			
		}

		GetComponent<Button>().interactable = !isLocked;

		if (GetComponentInChildren<Text>()) {
		
			// The first child Text turns yellow whether or not the level is locked.
			GetComponentInChildren<Text>().color = Color.yellow;

		}
	}

	public void OnBtnLevel () {

		GameObject.FindGameObjectWithTag("MAIN").SendMessage("OnBtnLevelPressed", gameObject);

	}
}

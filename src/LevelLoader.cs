/*
 * Loads the next scene after a delay and can hold off while ads play. Start schedules LoadLevel
 * after waitDelayForAds. WaitAds(true) cancels that and starts a 30-second fallback counted down
 * in Update, while WaitAds(false) schedules the load 2.1 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour {

	public bool readLevelFromPrefs = false;

	public string levelName;
	
	private bool isEmergencyLoadGame;

	private float emergencyLoadGameDelay;

	public float waitDelayForAds = 5f;
	
	void Start () {

		LoadLevelWithDelay(waitDelayForAds);

	}

	private void LoadLevel () {
	
		if (!readLevelFromPrefs) {
		
			Application.LoadLevel(levelName);

		}

		else {
			
			// When prefs are in use, a missing "playerLevel" key sends the player to "menu".
			levelName = "menu";
			
			if (PlayerPrefs.HasKey("playerLevel")) {
				
				levelName = PlayerPrefs.GetString("playerLevel");
				
				
			}

			Application.LoadLevel(levelName);
			
		}

	}
	
	public void WaitAds (bool wait) {
		

		if (wait) {

			isEmergencyLoadGame = true;
			emergencyLoadGameDelay = 30f;
			
			CancelInvoke("LoadLevel");
			
		}
		
		else {
			
			LoadLevelWithDelay (2.1f);
			
		}
		
		
	}

	void LoadLevelWithDelay (float delay) {

		Invoke("LoadLevel", delay);
	}

	void Update () {
	
		if (isEmergencyLoadGame) {
		
			emergencyLoadGameDelay -= Time.deltaTime;
			
			if (emergencyLoadGameDelay < 0f) {
				
				// Clearing the flag before loading makes the fallback fire only once.
				isEmergencyLoadGame = false;
				LoadLevel();

			}

		}

	}
	
}

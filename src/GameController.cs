/*
 * Runs one drift level. It places the chosen car, turns speed into a drift multiplier, adds drift
 * points while the drift flag is set, and banks each finished run into a sum. It ends the level
 * with a win or loss screen and a money payout. Update drives the counter each frame until game
 * over, and the GUI controller on the same object displays the values. Pause and the scene buttons
 * set Time.timeScale and AudioListener.pause.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	public GameObject[] cars;
	public Transform startPoint;
	
	public int pointsToWin; // target

	
	private GameGuiController gameGuiCtrl;

	private int driftPointsSum = 0;
	private int styleBonus;

	private float driftPointsF = 0;

	private bool isDriftPoints;
	private bool showDriftPoints = false;
	
	private float driftTime = 0;
	
	private bool isPause;
	private bool isGameOver;
	
	private int rateDrift;
	private int prevRateDrift;

	private int carDriftPower = 0;
	
	private GameObject curCar;

	public float distanceFinish;
	private float distance;

	private string loadSceneName = "loading";
	private string menuSceneName = "menu";
	private string nextSceneName = "selectLevel";

	void Awake () {

		// Resetting both here lets a level that was entered while paused start at normal speed
		// with sound.
		Time.timeScale = 1f;
		AudioListener.pause = false;

		LoadCar();
		
		gameGuiCtrl = GetComponent<GameGuiController>();
	}

	void Start () {

		StartCoroutine("ShowLevelTarget");
		
	}
	
	IEnumerator ShowLevelTarget () {

		if (distanceFinish > 0f) {
			
			// The "00 000" format pads and groups the target, so 12000 prints as "12 000" and 500
			// as "00 500".
			gameGuiCtrl.ShowLevelTarget("GET " + pointsToWin.ToString("00 000") + " drift points and drive " + distanceFinish + " km to WIN");
		}

		else {
			
			gameGuiCtrl.ShowLevelTarget("GET " + pointsToWin.ToString("00 000") + " drift points to WIN");
		}
		
		yield return new WaitForSeconds (5);
		
		gameGuiCtrl.levelTarget.SetActive(false);
		
	}
	
	public void ShowSpeed (string speedStr) {
		
		// int.Parse throws on text that is not a whole number. For example, "95" falls in the
		// over-85 branch and sets a multiplier of 2.
		int speed = int.Parse(speedStr);
		
		/*
		 * Drift rate cof
		*/
		
		if (speed > 110) {
			
			rateDrift = 4;
			
		} else if (speed > 100) {
			
			rateDrift = 3;
			
		} else if (speed > 85) {
			
			rateDrift = 2;
			
		}
		
		else if (speed > 70) {
			
			rateDrift = 1;
			
		} else {
			
			rateDrift = 0;
		}
	}
	
	private void LoadCar () {

		// Defaults to the first car when no selection was saved; a stored index must lie within
		// cars.
		int selectedCarIndex = 0;

		if (PlayerPrefs.HasKey("SelectedCarIndex")) {
		
			selectedCarIndex = PlayerPrefs.GetInt("SelectedCarIndex");
		}

		// Hide all cars
		foreach (GameObject item in cars) {
		
			item.SetActive(false);

		}

		curCar = cars[selectedCarIndex];
		curCar.SetActive(true);
		curCar.transform.position = startPoint.position;
		curCar.transform.rotation = startPoint.rotation;

		// Car 0 adds nothing to the drift rate, car 1 adds 1, and every later car adds 2.
		if (selectedCarIndex == 1) {
			
			carDriftPower = 1;			
		}

		else if (selectedCarIndex > 1){
			
			carDriftPower = 2;			
		}

		else {
			carDriftPower = 0;
		}

		// Hands the car's transform to any component on the main camera that has a SetTarget
		// method.
		GameObject.FindGameObjectWithTag ("MainCamera").SendMessage("SetTarget", curCar.transform);

	}
	
	// Drift
	private void Drift (bool show) {
		
		isDriftPoints = show;
	}
	
	public void ResetDriftPoints () {
	
		// Drops only the unbanked current run; driftPointsSum keeps its value.
		driftPointsF = 0;

		gameGuiCtrl.DriftTxt (isDriftPoints, Mathf.FloorToInt(driftPointsF));

	}
	
	void Update () {
	
		if (!isGameOver) {

			// Pause press
			if (Input.GetKeyDown (KeyCode.Escape)) {
			
				SetPause();
				
			}

			DriftPointsCounter();
		}
	}

	public void SetDistance (float _distance) {

		distance = _distance;

	}
	
	private void DriftPointsCounter () {

		if (isDriftPoints) {
			
			// Restarting the timer on every drifting frame keeps showDriftPoints true until
			// drifting has stopped for half a second.
			driftTime = 0f;
			
			showDriftPoints = true;
			
			// Points per second are (carDriftPower + rateDrift + 1) * 50, so car 1 at rate 2 earns
			// 200 a second.
			driftPointsF += (carDriftPower + rateDrift + 1)  * Time.deltaTime * 50;
			
			gameGuiCtrl.DriftTxt (isDriftPoints, Mathf.FloorToInt(driftPointsF));

			if (rateDrift > 1) {

				// The multiplier shows only from x2 up and, within a run, refreshes only when it changes.
				if (rateDrift != prevRateDrift) {

					gameGuiCtrl.RateTxt(rateDrift.ToString());
				}
			}
			
			else {
				
				gameGuiCtrl.rateLbl.SetActive(false);
				
			}
			
			prevRateDrift = rateDrift;

		}
		
		else if (!showDriftPoints) {
			

			// This branch is reached only after the half-second grace passes without drifting, so
			// a drift resumed within it continues the same run. Runs of 19 points or less are
			// dropped, while 19.5 banks as 19.
			if (driftPointsF > 19f) {

				driftPointsSum += Mathf.FloorToInt(driftPointsF);
			
				// Show drift points sum
				gameGuiCtrl.DriftSumTxt(driftPointsSum);

			}
			
			driftPointsF = 0f;
			
			gameGuiCtrl.DriftTxt (isDriftPoints, Mathf.FloorToInt(driftPointsF));

			// WIN
			if (driftPointsSum >= pointsToWin && distance >= distanceFinish) {

				// The win check runs after every banked or discarded run; with distanceFinish at
				// 0, only the points count.
				FinishLine ();
			}

			gameGuiCtrl.rateLbl.SetActive(false);

			// The next run shows its multiplier again, even at the same rate.
			prevRateDrift = 0;

		}
		
		// Show drift points until timer hits to zero 
		if (showDriftPoints) {
			
			driftTime += Time.deltaTime;
			
			if (driftTime > 0.5f) {
			
				driftTime = 0;
			
				showDriftPoints = false;
			
			}
		}
	}
	
	public void SetPause () {
		
		isPause = !isPause;
		AudioListener.pause = isPause;
		
		gameGuiCtrl.Pause(isPause);
		
		if (isPause) {
			
			// A near-zero scale, rather than zero, freezes scaled time for physics and timed
			// waits.
			Time.timeScale = 0.000000001f;
			
		}
		
		else {
			
			Time.timeScale = 1f;
		}
		
	}
	
	// Pause button
	public void OnBtnPause () {
		
		SetPause();
	}
	
	// Continue button
	public void OnBtnContinue() {
		
		SetPause();

	}
	
	// Restart button
	public void OnBtnRestart() {

		Time.timeScale = 1f;
		AudioListener.pause = false;

		Application.LoadLevel(loadSceneName);
		
	}
	
	// Main menu button
	public void OnBtnMainMenu() {
		
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Application.LoadLevel(menuSceneName);
		
	}
	
	// Next button
	public void OnBtnNext() {
		
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Application.LoadLevel(nextSceneName);
		
	}
	
	// Camera button
	public void OnBtnCamera () {
		
		GameObject.FindGameObjectWithTag ("MainCamera").SendMessage ("ChangeCam");
		
	}

	public void StyleBonus (bool style) {
		
	}
	
	public void FinishLine () {

		StartCoroutine ("_FinishLine");

	}
	
	private IEnumerator _FinishLine () {
		
		// The flag is set before the first yield, so any further FinishLine call does nothing and
		// Update stops counting.
		if (!isGameOver) {

			isGameOver = true;

			yield return new WaitForSeconds (1f);
		
			Time.timeScale = 0.000000001f;
			AudioListener.pause = true;
			
			// Both outcomes pay 60 percent of the banked sum, floored, so 1000 points pay 600.
			int moneyForWin = Mathf.FloorToInt(driftPointsSum * 0.6f);

			if (driftPointsSum >= pointsToWin) {

				// The key is the scene name plus "Complete", which a level-select button reads to
				// unlock the level after this one.
				PlayerPrefs.SetInt(Application.loadedLevelName + "Complete",1);
			
				gameGuiCtrl.PlayerWin(driftPointsSum, moneyForWin);
			}
			else {
			
				gameGuiCtrl.PlayerLose(driftPointsSum, moneyForWin);
			}

			GetComponent<PlayerMoney>().AddMoney (moneyForWin, false);
		}
	}
	
}

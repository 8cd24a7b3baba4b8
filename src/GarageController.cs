/*
 * Runs the garage. It shows one car at a time from cars, cycles through them, and lets the player
 * buy locked cars and pick one to drive. The picked index goes to PlayerPrefs under
 * "SelectedCarIndex", the key the level reads to choose its car, and each bought car is remembered
 * under a "Car<index>Open" key. Showing a car always rechecks its lock and then its selection, and
 * these checks set the GUI buttons.
 */
using UnityEngine;

public class GarageController : MonoBehaviour {

	public GameObject[] cars;
	
	private int curCarIndex;
	private int selCarIndex;
	
	private GarageGUIController garageGuiCtrl;
	private PlayerMoney money;

	private string menuSceneName = "menu";

	public int freeCoinsReward = 1000;

	void Start () {

		Time.timeScale = 1f;

		garageGuiCtrl = GetComponent<GarageGUIController>();

		money = GetComponent<PlayerMoney>();
		
		if (PlayerPrefs.HasKey("SelectedCarIndex")){
			
			selCarIndex = PlayerPrefs.GetInt("SelectedCarIndex");

		}
		
		// Browsing starts on the car already selected, or 0 if none was saved.
		curCarIndex = selCarIndex;
		
		ShowCar(curCarIndex);
	}

	void Update () {
	
		if (Input.GetKeyUp (KeyCode.Escape)) {
		
			Application.LoadLevel(menuSceneName);
		}

	}
	
	// Exit button
	public void OnBtnExit () {
	
		Application.LoadLevel(menuSceneName);
		
	}

	// Next button
	public void OnBtnNext () {
		
		curCarIndex++;

		// Wraps past the end: with three cars, index 2 steps to 0.
		if (curCarIndex == cars.Length) {

			curCarIndex = 0;
		}

		ShowCar (curCarIndex);
		
	}
	
	// Prev button
	public void OnBtnPrev () {
	
		curCarIndex--;
		
		// Wraps below zero: with three cars, index 0 steps to 2.
		if (curCarIndex == -1) {
		
			curCarIndex = cars.Length - 1;
			
		}
		
		ShowCar (curCarIndex);
	}
	
	// Buy button
	public void OnBtnBuy () {
	
		// if player has enough money
	
		int playerMoney = money.GetMoney();
		int carPrice = cars[curCarIndex].GetComponent<CarLocked>().carPrice;

		// This only opens the confirm dialog; the money changes in PlayerBuyCar.
		if (playerMoney >= carPrice) {

			garageGuiCtrl.ShowDialogBuying();

		} 

		else {
		
			garageGuiCtrl.ShowDialogNoMoney();

		}

	}
	
	public void OnBtnSelect () {
	
		selCarIndex = curCarIndex;
		
		PlayerPrefs.SetInt("SelectedCarIndex", selCarIndex);
		
		ShowCar(curCarIndex);
		
	}

	
	private void ShowCar (int index) {
		
		foreach (GameObject item in cars) {
			
			item.SetActive(false);
		}
		
		
		cars[index].SetActive(true);
		
		CheckCarLock();
		
	}

	private void CheckCarLock () {

		CarLocked carLock = cars[curCarIndex].GetComponent<CarLocked>();
		
		// Only cars marked locked consult PlayerPrefs, so a car unlocked once in this scene is not
		// checked again. For car 2 the key is "Car2Open", and only the value 1 unlocks it.
		if (carLock.carLocked) {
			
			int carOpen = 0;
			
			if (PlayerPrefs.HasKey ("Car" + curCarIndex + "Open")) {
				
				carOpen = PlayerPrefs.GetInt ("Car" + curCarIndex + "Open");
			}
			
			if (carOpen == 1) {
				
				carLock.carLocked = false;
			}

			else {
				
				carLock.carLocked = true;
			}
			
			
		}
		
		if (carLock.carLocked) {
			
			garageGuiCtrl.CarLocked (true);
			garageGuiCtrl.SetPrice (carLock.carPrice);

		} else {
			
			garageGuiCtrl.CarLocked (false);
			// The select or selected state matters only for unlocked cars.
			CheckCarSelect();

		}
	

		

	}
	
	private void CheckCarSelect() {
		
		
		if (curCarIndex == selCarIndex) {
			
			garageGuiCtrl.CarSelected(true);
			
		} else {
			
			garageGuiCtrl.CarSelected(false);
		}

		
	}

	public void PlayerBuyCar () {

		int carPrice = cars[curCarIndex].GetComponent<CarLocked>().carPrice;

		// Deducts the price through a negative AddMoney, then records ownership and selects the
		// car, which refreshes its buttons.
		money.AddMoney (-carPrice, false);

		PlayerPrefs.SetInt ("Car" + curCarIndex + "Open", 1);
		
		cars[curCarIndex].GetComponent<CarLocked>().carLocked = false;
		
		OnBtnSelect();
	}



}

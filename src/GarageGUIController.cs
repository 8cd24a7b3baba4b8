/*
 * Sets the garage buttons, labels and dialogs for the car on show, and writes the money text,
 * which can flash in a colour. CarLocked chooses between the buy and select controls and hides the
 * selected label. CarSelected then shows either the select button or that label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GarageGUIController : MonoBehaviour {

	public GameObject selectBtn;
	public GameObject selectLbl;
	public GameObject priceLbl;
	public GameObject buyBtn;
	public GameObject lockIcon;
	public GameObject dialogBuying;
	public GameObject dialogNoMoney;
	public GameObject dialogNoVideo;
	public GameObject dialogFreeCoins;
	
	public Text moneyTxt;

	private string prefacePrice = string.Empty;

	private Color tmpColor;
	private int colorChanges;

	public void CarLocked (bool locked) {
		
		selectBtn.SetActive(!locked);
		selectLbl.SetActive(false);
		
		priceLbl.SetActive(locked);
		buyBtn.SetActive(locked);
		
		lockIcon.SetActive(locked);

	}
	
	public void SetPrice (int price) {
		
		// With an empty prefix, the label shows just the number.
		priceLbl.GetComponent<Text>().text = prefacePrice + price.ToString();
	}

	public void CarSelected (bool selected) {
		
		selectBtn.SetActive(!selected);
		selectLbl.SetActive(selected);

	}

	public void ShowDialogBuying () {

		dialogBuying.SetActive (true);

	}

	public void ShowDialogNoMoney () {

		dialogNoMoney.SetActive (true);

	}

	public void ShowDialogNoVideo () {

		dialogNoVideo.SetActive (true);
	}

	public void ShowDialogFreeCoins () {

		dialogFreeCoins.SetActive (true);
		
	}

	public void ShowMoney (string message) {
		
		moneyTxt.text = message;
	}

	public void ShowMoney (string message, Color clr) {

		moneyTxt.text = message;
		StartCoroutine ("ChangeColor", clr);

	}

	/// <summary>
	/// Shows the money text in clr for one second, then restores the colour it had before the
	/// first of the changes that overlap.
	/// </summary>
	IEnumerator ChangeColor (Color clr) {

		// For example, two flashes started half a second apart save the original colour once. The
		// first to end leaves the count at 1 and changes nothing, and the second restores the
		// saved colour at 1.5 seconds.
		if (colorChanges++ == 0) {

			tmpColor = moneyTxt.color;
		}

		moneyTxt.color = clr;

		yield return new WaitForSeconds (1f);

		if (--colorChanges == 0) {

			moneyTxt.color = tmpColor;
		}

	} 
}

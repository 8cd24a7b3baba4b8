using UnityEngine;

/// <summary>
/// The player's balance, kept in PlayerPrefs so it lasts between scenes and starts of the game. It is
/// shown through the ShowMoney receiver of the GUI controller on the same object.
/// </summary>
public class PlayerMoney : MonoBehaviour {

	private string moneyKey = "Money";

	void Start () {

		ShowBalance();

	}

	public int GetMoney () {

		return PlayerPrefs.GetInt(moneyKey);

	}

	// A negative amount pays.
	public void AddMoney (int amount, bool effect) {

		PlayerPrefs.SetInt(moneyKey, GetMoney() + amount);

		ShowBalance();

	}

	private void ShowBalance () {

		SendMessage("ShowMoney", GetMoney().ToString());

	}
}

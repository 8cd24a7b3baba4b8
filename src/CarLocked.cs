/*
 * Holds a car's lock flag and price, which the garage reads and clears.
 */
using UnityEngine;

public class CarLocked : MonoBehaviour {

	public bool carLocked = false;
	public int carPrice;

}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flashes the label's Text off and on over half a second, ending visible. Update works off a timer,
/// so Blink may be called while the label is still inactive.
/// </summary>
public class Blinker : MonoBehaviour {

	private float blinkTime = 0.5f;
	private float flashTime = 0.1f;

	private float timeLeft;

	private Text label;

	void Awake () {

		label = GetComponent<Text>();

	}

	public void Blink () {

		timeLeft = blinkTime;

	}

	void Update () {

		if (timeLeft > 0f) {

			timeLeft -= Time.deltaTime;

			// Off while an even number of flashes is left, on while an odd one is, and on at the end.
			label.enabled = timeLeft <= 0f || Mathf.FloorToInt(timeLeft / flashTime) % 2 == 1;

		}
	}
}

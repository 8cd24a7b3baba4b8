/*
 * Owns the level's on-screen labels and panels and rewrites them when the game controller asks.
 * Start caches each label's Text, most from the first child of the assigned object. The texts can
 * therefore be set only after Start has run, and each of those objects needs a Text on its first
 * child.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGuiController : MonoBehaviour {

	public GameObject levelTarget;
	public GameObject driftTxt;
	public GameObject driftSumTxt;
	public GameObject styleBonusTxt;
	public GameObject speedTxt;
	public GameObject rateLbl;
	public GameObject wrongWay;
	public GameObject distanceLbl;

	public GameObject pauseGui;
	public GameObject pauseBtn;
	public GameObject winGui;
	public GameObject loseGui;

	public GameObject gameOverGui;
	public Text gameOverDriftSumTxt;
	public Text gameOverMoneyTxt;


	private Text levelTargetTxt;
	private Text driftPointsTxt;
	private Text driftPointsSumTxt;
	private Text styleBonusPointsTxt;
	private Text speedValueTxt;
	private Text rateTxt;
	private Text distanceTxt;

	void Start () {
		
		levelTargetTxt = levelTarget.GetComponent<Text>();
        driftPointsTxt = driftTxt.transform.GetChild(0).GetComponent<Text>();
        driftPointsSumTxt = driftSumTxt.transform.GetChild(0).GetComponent<Text>();
        speedValueTxt = speedTxt.transform.GetChild(0).GetComponent<Text>();
        styleBonusPointsTxt = styleBonusTxt.transform.GetChild(0).GetComponent<Text>();
		rateTxt = rateLbl.GetComponent<Text>();
		distanceTxt = distanceLbl.transform.GetChild(0).GetComponent<Text>();

	}

	public void ShowLevelTarget (string txt) {

		levelTarget.SetActive (true);

		levelTargetTxt.text = txt;

	}
	
	public void DriftTxt (bool show, int score) {
	
		// While drifting, the label stays hidden until the run passes 20 points, so tiny runs
		// never flash; when not drifting, it is hidden at any score.
		if (show && score < 21) {
			
			driftTxt.SetActive(false);
			
		}

		else {

			driftTxt.SetActive(show);

		}

		// The text updates even while hidden, so it is already current when the label reappears.
		driftPointsTxt.text = "+" + score.ToString();
        

	}

	public void RateTxt (string txt) {
		
		// The Blinker is optional; the label shows either way and reads "x 3" for a multiplier of
		// 3.
		if (rateLbl.GetComponent<Blinker>()) {

			rateLbl.GetComponent<Blinker>().Blink();
		}
		
		rateLbl.SetActive (true);
		
		rateTxt.text = "x " + txt;
	}

	public void DriftSumTxt (int score) {
		
		// The same optional blink, found in the sum label's children, plays before the new total
		// is written.
		if (driftSumTxt.GetComponentInChildren<Blinker>()) {
			
			driftSumTxt.GetComponentInChildren<Blinker>().Blink();
		}
		
		driftPointsSumTxt.text = score.ToString();
	}

	public void StyleBonusTxt (bool show, int score) {
	
		styleBonusTxt.SetActive (show);
		
		styleBonusPointsTxt.text = "+" + score.ToString();
	}

	public void ShowSpeed (string speed) {
	
		speedValueTxt.text = speed;
		
	}

	public void Pause (bool pause) {
		
		pauseGui.SetActive (pause);
		// The pause button hides while the pause panel is shown and returns afterwards.
		pauseBtn.SetActive (!pause);

	}
	
	public void ShowMoney (string money) {

	}

	public void PlayerWin (int driftSum, int money) {

		winGui.SetActive (true);
		// Win and loss share the game-over panel and its two texts; only winGui or loseGui
		// differs.
		gameOverGui.SetActive (true);

		gameOverDriftSumTxt.text = driftSum.ToString();
		gameOverMoneyTxt.text = money.ToString ();

	}
	
	public void PlayerLose (int driftSum, int money) {

		loseGui.SetActive (true);

		gameOverGui.SetActive (true);

		gameOverDriftSumTxt.text = driftSum.ToString();
		gameOverMoneyTxt.text = money.ToString ();
	}

	public void ShowDistance (string txt) {

		distanceTxt.text = txt;

	}

}

using UnityEngine;

public class SelectLevelController : MonoBehaviour {

	private string loadSceneName = "loading";

	/// <summary>
	/// Saves the pressed level for LevelLoader, which reads it from "playerLevel" in the loading scene.
	/// </summary>
	public void OnBtnLevelPressed (GameObject level) {

		PlayerPrefs.SetString("playerLevel", level.GetComponent<Level>().levelName);

		Application.LoadLevel(loadSceneName);

	}
}

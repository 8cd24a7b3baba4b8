/*
 * Runs Patch on start, then stores versionCode in PlayerPrefs under "VersionCode".
 */
using UnityEngine;

public class Patches : MonoBehaviour {

	public int versionCode;

	void Start () {
	
		Patch ();

		PlayerPrefs.SetInt ("VersionCode", versionCode);

	}

	private void Patch () {

	}

}

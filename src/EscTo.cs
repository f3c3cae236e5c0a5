/*
 * Keeps one persistent input handler across scenes: Escape quits from titlescene or fades back to
 * it elsewhere, and F toggles fullscreen.
 */
using UnityEngine;

public class EscTo : MonoBehaviour {
	public static bool exists = false;

	/// <summary>
	/// The static exists flag makes any later copy destroy itself, so scene loads do not stack
	/// handlers.
	/// </summary>
	void Start() {
		if (exists) {
			GameObject.Destroy(this.gameObject);
		} else {
			exists = true;
			GameObject.DontDestroyOnLoad(this.gameObject);
		}
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (Application.loadedLevelName == "titlescene") {
				Application.Quit();
			} else {
				Fader.LoadLevel("titlescene");
			}
		}
		if (Input.GetKeyDown(KeyCode.F)) {
			if (Screen.fullScreen) {
				Screen.fullScreen = false;
			} else {
				// Entering fullscreen uses the monitor's current resolution.
				Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
			}
		}
	}
}

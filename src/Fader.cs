/*
 * Draws a full-screen black overlay whose alpha lives in static fields, so a fade survives the
 * scene load it starts. LoadLevel begins a fade to black; Update raises alpha, loads the level at
 * full black, then fades back in. The first scene also fades in, because alpha starts at 1 with
 * direction -1.
 */
using UnityEngine;

public class Fader : MonoBehaviour {
	public static bool Ready() {
		return a >= 1f;
	}

	void Start() {
		if (fadeTexture == null) {
			fadeTexture = new Texture2D(1,1);
			fadeTexture.SetPixel(0, 0, Color.black);
			fadeTexture.Apply();
		}
		Fader[] faders = FindObjectsOfType<Fader>();
		if (faders.Length > 1) {
			// A second Fader removes itself so only one overlay persists.
			DestroyImmediate(this.gameObject);
		} else {
			DontDestroyOnLoad(this.gameObject);
			_fader = this;
		}
	}

	private static Texture2D fadeTexture;

	private static int drawDepth = -1000;
	private static float fadelength = .4f;
	private static string targetlevel = string.Empty;
	/// <summary>
	/// 1 fades to black, -1 fades in, 0 idles and hides the overlay.
	/// </summary>
	private static int fadedir = -1;
	private static float a = 1f;

	private static Fader _fader;

	public static void LoadLevel(string levelname) {
		// Works with no Fader in the scene by creating one; the static fields are set at once,
		// before that object's Start runs.
		if (_fader == null) {
			GameObject g = new GameObject("SceneFader");
			_fader = g.AddComponent<Fader>();
		}
		a = 0f;
		fadedir = 1;
		targetlevel = levelname;
	}

	void Update() {
		Cursor.visible = false;
		if (fadedir == 1) {
			// At the first 0.4 s length and a 0.02 s frame, alpha gains 0.05 per frame and passes
			// 1 after about 20 frames.
			a += Time.deltaTime / fadelength;
			if (a > 1f) {
				a = 1f;
				fadedir = -1;
				// Every fade after the first load uses the shorter 0.2 s length.
				fadelength = .2f;
				Application.LoadLevel(targetlevel);
			}
		} else if (fadedir == -1) {
			a -= Time.deltaTime/fadelength;
			if (a < 0f) {
				a = 0f;
				fadedir = 0;
			}
		}
	}

	void OnGUI() {
		if (fadedir == 0) {
			return;
		}

		float alpha = Mathf.Clamp01(a);
		
		GUI.color = new Color(0f, 0f, 0f, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}
}

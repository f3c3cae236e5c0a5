// Does the host's part of Unity's player for the game: registers its four scenes, built in code
// from the game's classes with blank placeholder sprites, loads the town, runs frames from typed
// input and tells what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game {
	/// <summary>
	/// One array of two fonts, handed to every Localizer that Text creates, so all localized texts
	/// share the same two Font objects.
	/// </summary>
	static Font[] fonts = { new Font(), new Font() };
	/// <summary>
	/// This counts the frames run over all input lines and is never reset, so the talker message
	/// keeps a 50-frame beat across lines. For example, two lines of 0.5 s (25 frames each) send it
	/// once, at the end of the second line.
	/// </summary>
	static int frames;

	public static void Register() {
		Host.scenes["town"] = Town;
		Host.scenes["titlescene"] = Title;
		Host.scenes["policescene"] = Police;
		Host.scenes["sunrisescene"] = Sunrise;
		Application.LoadLevel("town");
		// LoadLevel only records the name; this frame clears the old objects and builds the town
		// at its end, so the town's Awake and Start wait for the next frame.
		Host.Frame();
	}

	// Holds the keys of one input line, "<seconds> [left|right|up|down|action|esc|f ...]", for that
	// long; action, esc and f count as pressed on the first frame. Once a second the pushup
	// clip's animation event reaches the talker.
	public static void Play(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Invariant culture, so "0.1" parses with a dot on any locale; an empty line means zero
		// seconds, no frame runs, and keys named with it stay in pressed until the next line's
		// first frame.
		float seconds = w.Length > 0 ? float.Parse(w[0], CultureInfo.InvariantCulture) : 0;
		// The words become host names: action the button Action, esc and f the key names Escape
		// and F that Input.GetKeyDown compares with KeyCode.ToString().
		Host.pressed.UnionWith(new[] { "action", "esc", "f" }.Intersect(w).Select(k => k == "action" ? "Action" : k == "esc" ? "Escape" : "F"));
		// The frame count is seconds / 0.02, rounded: 0.1 gives 5 frames, 0.92 gives 46 and 1
		// gives 50. The loop stops early once the game quits.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Host.quit; i++) {
			// Recomputed each frame as right minus left, so naming both gives 0.
			Host.axes["Horizontal"] = (w.Contains("right") ? 1 : 0) - (w.Contains("left") ? 1 : 0);
			Host.axes["Vertical"] = (w.Contains("up") ? 1 : 0) - (w.Contains("down") ? 1 : 0);
			Host.Frame();
			if (++frames % 50 == 0) {
				// Find skips a talker that is gone or inactive, and ?. then sends nothing.
				GameObject.Find("talker")?.SendMessage("Increment", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public static string Screen() {
		// A header such as "t=1.02 town": the frame count times 0.02 s, then the loaded level.
		var s = new StringBuilder($"t={Time.time:F2} {Application.loadedLevelName}\n");
		// FindObjectsOfType already leaves out inactive objects; this also drops disabled
		// renderers.
		foreach (SpriteRenderer r in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.enabled)) {
			Vector3 p = r.transform.position;
			// The player's colour is added only when it is not white, printed by the record's
			// ToString, as in "Color { r = 1, g = 0.92, b = 0.016, a = 1 }".
			s.Append($"  {r.name} ({p.x:F2}, {p.y:F2}){(r.name == "Player" && r.color != Color.white ? " " + r.color : "")}\n");
		}
		foreach (clocktower c in UnityEngine.Object.FindObjectsOfType<clocktower>()) {
			s.Append($"  clock hour {Angle(c.hourPivot):F2} minute {Angle(c.minutePivot):F2}\n");
		}
		GameObject bell = GameObject.Find("belltower");
		// Only the town builds a belltower; elsewhere Find gives null, which the bool conversion
		// treats as false.
		if (bell) {
			s.Append($"  bell volume {bell.GetComponent<AudioSource>().volume:F2}\n");
		}
		s.Append($"  fullscreen {UnityEngine.Screen.fullScreen}\n");
		var texts = UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => t.text).Concat(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.text));
		// Whitespace-only texts are skipped, and newlines are shown as ~ so each text keeps to one
		// output line.
		foreach (string t in texts.Where(t => t.Trim() != string.Empty)) {
			s.Append($"  text \"{t.Replace("\n", "~")}\"\n");
		}
		return s.ToString();
	}

	// The angle of a hand turned about z, in degrees.
	public static double Angle(Transform t) {
		// For a turn of θ about z, z = sin(θ/2) and w = cos(θ/2), so atan2 gives θ/2 and doubling
		// restores θ. The x and y parts are ignored. For example, z = -0.0515 and w = 0.9987 give
		// about -5.9.
		return 2 * Math.Atan2(t.rotation.z, t.rotation.w) * 180 / Math.PI;
	}

	static GameObject Make(string name, float x, float y, Transform parent = null, float sprite = 0) {
		var g = new GameObject(name);
		// The parent is set first, so the given position is in world space: a hand made at (0, 6)
		// under the belltower at (0, 6) gets local position (0, 0).
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		// A sprite size of 0 leaves the object without a SpriteRenderer, so it is invisible and
		// SetZ leaves its depth alone unless it is tagged bg or fg.
		if (sprite > 0) {
			g.AddComponent<SpriteRenderer>().size = new Vector2(sprite, sprite);
		}
		return g;
	}

	static TextMesh Text(string name, float x, float y, Transform parent, string text, bool localized) {
		GameObject g = Make(name, x, y, parent);
		TextMesh tm = g.AddComponent<TextMesh>();
		tm.text = text;
		g.AddComponent<MeshRenderer>();
		if (localized) {
			g.AddComponent<SmartTextMesh>();
			g.AddComponent<Localizer>().fonts = fonts;
		}
		return tm;
	}

	static void Sounds() {
		GameObject g = Make("sounds", 0, 0);
		g.AddComponent<AudioSource>();
		// The order fixes the numbers PlayBlip indexes: select 0, churchbell 1, bikebell 2, blip3
		// 3, move 4. The AudioSource logs "sound: " and the name, which the tests search for.
		g.AddComponent<SoundPlayer>().blips = new[] { "select", "churchbell", "bikebell", "blip3", "move" }.Select(n => new AudioClip { name = n }).ToArray();
	}

	static GameObject Player(float x, float y) {
		GameObject p = Make("Player", x, y, null, 1);
		p.AddComponent<Animator>();
		p.AddComponent<Rigidbody2D>();
		// This 0.5 by 0.5 box overlaps a selector's default 1 by 1 trigger while both |dx| and
		// |dy| are under 0.75, since the host needs |d| * 2 < 0.5 + 1.
		p.AddComponent<CapsuleCollider2D>().size = new Vector2(.5f, .5f);
		return p;
	}

	// A selector: a trigger with a turning ring and a label that shows while the player is inside.
	static GameObject Selector(string name, float x, float y) {
		GameObject g = Make(name, x, y);
		g.AddComponent<Collider2D>().isTrigger = true;
		SelectorActionable s = g.AddComponent<SelectorActionable>();
		s.childSprite = Make(name + " ring", x, y, g.transform, .1f);
		Text(name + " label", x, y, g.transform, name, false);
		return g;
	}

	static void Town() {
		// Made first, so the dialogue updates before the selectors and the frame that says a line
		// does not also dismiss it.
		TextMesh line = Text("dialogue", 0, 0, null, string.Empty, true);
		line.gameObject.tag = "ignorezset";
		GameObject box = Make("box", 0, 0, line.transform);
		box.AddComponent<MeshRenderer>();
		box.AddComponent<FitTextMesh>();
		Make("dialogue script", 0, 0).AddComponent<DialogueScript>().tm = line.GetComponent<SmartTextMesh>();
		Make("fader", 0, 0).AddComponent<Fader>();
		Make("escto", 0, 0).AddComponent<EscTo>();
		Sounds();
		Make("ground", 0, 0, null, 20).tag = "bg";

		// At y 6 with size 2, its bottom-edge depth is 6 - 1 = 5.
		GameObject bell = Make("belltower", 0, 6, null, 2);
		bell.AddComponent<AudioSource>();
		clocktower clock = bell.AddComponent<clocktower>();
		clock.hourPivot = Make("hour hand", 0, 6, bell.transform).transform;
		clock.minutePivot = Make("minute hand", 0, 6, bell.transform).transform;

		GameObject player = Player(0, 0);
		// A twin set up the same way in the loop below, then kept inactive as the template for new
		// players; being inactive, it is skipped by Find("Player") and gets no Awake.
		GameObject prefab = Player(0, 0);
		foreach (GameObject p in new[] { player, prefab }) {
			PlayerControl2D pc = p.AddComponent<PlayerControl2D>();
			pc.speed = 3;
			pc.audioDistanceMin = 2;
			pc.audioDistanceMax = 10;
			GameObject particles = Make("particles", 0, 0, p.transform);
			pc.ps = particles.AddComponent<ParticleSystem>();
			particles.SetActive(false);
		}
		prefab.SetActive(false);
		Make("player prefab", 0, 0).AddComponent<PlayerPrefab>().player = prefab;
		GameObject cam = Make("Main Camera", 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFollow>().target = player;

		// The fountain: the player is moved to the basin, then the fountain runs.
		CreateSprite fountain = Selector("fountain", 3, 0).AddComponent<CreateSprite>();
		fountain.toDisable = Make("dry fountain", 6, 0, null, 1);
		fountain.toEnable = Make("running fountain", 6, 0, null, 1);
		fountain.toEnable.SetActive(false);
		fountain.lerpTime = 1;
		fountain.lerpTargetPos = Make("basin", 5, 0);

		PlayAnimation spray = Selector("wall", -3, 0).AddComponent<PlayAnimation>();
		spray.toEnable = Make("graffiti", -4, 0, null, 1);
		spray.toEnable.SetActive(false);

		GameObject talker = Selector("talker", 0, -3);
		// A child, so it hides along with the talker when the talker is disabled.
		Make("pushups", 0, -4, talker.transform, 1);
		talker.AddComponent<PushupScript>().leaver = talker.AddComponent<SpriteLeave>();

		Selector("church door", 0, 3).AddComponent<NextScene>().church = Make("church", 3, 6, null, 2);

		GameObject bike = Make("bike", 3, 3, null, 1);
		bike.AddComponent<Collider2D>().isTrigger = true;
		bike.AddComponent<BikeRingRing>();

		GameObject puddle = Make("puddle", -3, 3, null, 1);
		puddle.AddComponent<Collider2D>().isTrigger = true;
		puddle.AddComponent<PlayerPeeColor>();
	}

	static void Title() {
		TextMesh title = Text("title", 0, 0, null, "A walk in town", true);
		title.gameObject.AddComponent<RandomTextRescale>();
	}

	static void Police() {
		Sounds();
		DialogueSceneScript d = Make("dialogue scene", 0, 0).AddComponent<DialogueSceneScript>();
		d.camCit = Make("citizen camera", 0, 0);
		d.camPol = Make("police camera", 0, 0);
		d.camCit.AddComponent<Camera>();
		d.camPol.AddComponent<Camera>();
		d.textCit = Text("citizen line", 0, 0, d.camCit.transform, string.Empty, true);
		d.textPol = Text("police line", 0, 0, d.camPol.transform, string.Empty, true);
	}

	static void Sunrise() {
		Make("sun", 0, 4, null, 2);
		PlayerControl2DSunset p = Player(0, 0).AddComponent<PlayerControl2DSunset>();
		p.speed = 3;
	}
}

// Plays the example's scenes frame by frame with typed input, as a player would. The game's
// statics live on from test to test, so each test holds whatever ran before it.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Runs once before the first test; Register loads the town, and each test then loads its own
	/// scene.
	/// </summary>
	static GameTests() {
		Game.Register();
	}

	static void Load(string level) {
		Application.LoadLevel(level);
		// The second frame starts the scene, and a second Fader or EscTo removes itself.
		Host.Frame();
		Host.Frame();
	}

	// Plays one input line and returns what the game logged meanwhile, its sounds among it.
	static string Play(string line) {
		// Debug.Log writes to Console.Out, so swapping it captures the log; finally restores the
		// real writer even if the line throws.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			Game.Play(line);
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>
	/// The first active object named Player; the inactive prefab of the same name is skipped, and
	/// this is null once no active player exists.
	/// </summary>
	static GameObject Player => GameObject.Find("Player");

	[Fact]
	public void WalkTheTown() {
		Load("town");
		Play("1 right");
		// 50 frames of 0.02 s at speed 3 carry the player from 0 to 3.
		Assert.Equal(3, Player.transform.position.x, 2);
		Assert.Equal(1, Player.GetComponent<Animator>().GetFloat("speed"));
		AudioSource bell = GameObject.Find("belltower").GetComponent<AudioSource>();
		// The player is at (3, 0) and the bell at (0, 6), so their distance is √45 ≈ 6.71. Then 1
		// - (6.71 - 2) / 8 ≈ 0.41, where 8 is 10 - 2 from the distances set in Town.
		Assert.Equal(1 - (MathF.Sqrt(45) - 2) / 8, bell.volume, 3);
		Assert.Equal(300, GameObject.Find("ground").transform.position.z);
		Assert.Equal(5, bell.transform.position.z);
		// A size-1 sprite at y 0 has its bottom edge at 0 - 0.5.
		Assert.Equal(-.5f, Player.transform.position.z);
		Play("1 left");
		Play("2 up");
		// Back at x 0, two seconds up puts the player at y 6, on the bell, for full volume.
		Assert.Equal(1, bell.volume);
		Play("4 down");
		// Four seconds down ends at y -6, 12 away and beyond 10, so silent.
		Assert.Equal(0, bell.volume);
		Play("0.1");
		Assert.Equal(0, Player.GetComponent<Animator>().GetFloat("speed"));
	}

	[Fact]
	public void CameraFollowsAndRefindsThePlayer() {
		Load("town");
		Play("1 right");
		Transform cam = Camera.main.transform;
		Assert.InRange(cam.position.x, .1f, 2.9f);
		UnityEngine.Object.DestroyImmediate(Player);
		// The clone copies the prefab's inactive state, so it has to be activated before it takes
		// part.
		GameObject next = UnityEngine.Object.Instantiate(PlayerPrefab.playerPrefab, new Vector3(-3, 0, 0), Quaternion.identity);
		next.name = "Player";
		next.SetActive(true);
		Play("1");
		Assert.Same(next, cam.GetComponent<CameraFollow>().target);
		Assert.True(cam.position.x < 0);
	}

	[Fact]
	public void SelectorActsOnlyInsideAndOnce() {
		Load("town");
		// From the start the nearest selector, the talker at (0, -3), is out of reach, so action
		// does nothing.
		Assert.DoesNotContain("select", Play("0.1 action"));
		Play("1 up");
		// One second up is y 3, inside the church door's trigger, whose label now shows.
		Assert.Contains("\"church door\"", Game.Screen());
		Assert.Contains("sound: select", Play("0.1 action"));
		Assert.DoesNotContain("select", Play("0.1 action"));
		Play("8.5");
	}

	[Fact]
	public void CreateSpriteMovesSwapsAndRespawns() {
		Load("town");
		GameObject first = Player;
		// Counts carry over from earlier tests, so this one works with differences.
		int count = TrackTriggers.Count();
		Play("1 right");
		GameObject selector = GameObject.Find("fountain");
		Assert.Contains("sound: move", Play("0.1 action"));
		selector.SendMessage("Triggered", SendMessageOptions.DontRequireReceiver);
		// 46 frames; the assert expects the basin's x of 5 by then.
		Play("0.92");
		Assert.Equal(5, first.transform.position.x, 3);
		Play("0.5");
		Assert.Null(GameObject.Find("dry fountain"));
		Assert.Equal(-.5f, GameObject.Find("running fountain").transform.position.z);
		Play("1.5");
		Assert.NotSame(first, Player);
		// Drops z from the comparison: the new player stands at the origin in x and y.
		Assert.Equal(Vector3.zero, Player.transform.position - new Vector3(0, 0, Player.transform.position.z));
		Assert.Same(Player, Camera.main.GetComponent<CameraFollow>().target);
		Assert.Equal(count + 1, TrackTriggers.Count());
		// Which side holds depends on how far earlier tests drove the count.
		Assert.Equal(!TrackTriggers.Phase2(), Player.GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void ForcedRespawnAtThirtySevenStartsPhaseTwoAndSilencesTheBike() {
		Load("town");
		Assert.False(TrackTriggers.Phase2());
		// On the bike at (3, 3), whose default 1 by 1 trigger now overlaps the player.
		Player.transform.position = new Vector3(3, 3, 0);
		Assert.Contains("sound: bikebell", Play("0.1"));
		Load("town");
		GameObject.Find("fountain").GetComponent<CreateSprite>().respawnplayer = false;
		// Exactly 37 still is not phase two, since Phase2 needs more than 37.
		while (TrackTriggers.Count() < 37) {
			TrackTriggers.Increment();
		}
		Assert.False(TrackTriggers.Phase2());
		GameObject first = Player;
		Play("1 right");
		Play("0.1 action");
		Play("3");
		Assert.NotSame(first, Player);
		Assert.True(TrackTriggers.Phase2());
		Assert.True(Player.GetComponent<PlayerControl2D>().ps.gameObject.activeInHierarchy);
		Assert.Same(Player.transform, Player.GetComponent<PlayerControl2D>().ps.transform.parent);
		Assert.False(Player.GetComponent<SpriteRenderer>().enabled);
		Player.transform.position = new Vector3(3, 3, 0);
		Assert.DoesNotContain("bikebell", Play("0.1"));
	}

	[Fact]
	public void SprayPaintShowsOnceTheAnimationPlayed() {
		Load("town");
		int count = TrackTriggers.Count();
		Play("1 left");
		Play("0.1 action");
		Assert.Equal("spraypaint", Player.GetComponent<Animator>().state);
		GameObject.Find("wall").SendMessage("Triggered", SendMessageOptions.DontRequireReceiver);
		Play("0.5");
		Assert.NotNull(GameObject.Find("graffiti"));
		Assert.Equal(count + 1, TrackTriggers.Count());
	}

	[Fact]
	public void PushupTalkerSaysItsCountThenLeaves() {
		Load("town");
		Play("1 down");
		Play("0.1 action");
		Assert.Matches("I did [1-9][0-9]* pushups.", Game.Screen());
		Assert.True(GameObject.Find("box").GetComponent<MeshRenderer>().enabled);
		Play("1 left");
		Assert.NotNull(GameObject.Find("talker"));
		// The test expects the player held at x 0 while the line is shown.
		Assert.Equal(0, Player.transform.position.x);
		Play("0.1 action");
		Assert.Null(GameObject.Find("talker"));
		Assert.False(GameObject.Find("box").GetComponent<MeshRenderer>().enabled);
		Play("1 left");
		// After the line is dismissed, one second left moves the full 3 units.
		Assert.Equal(-3, Player.transform.position.x, 2);
	}

	[Fact]
	public void PuddleTintsThePlayer() {
		Load("town");
		Player.transform.position = new Vector3(-3, 3, 0);
		Play("0.1");
		Assert.Equal(Color.yellow, Player.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void ClockTicksWithEachChange() {
		Load("town");
		clocktower clock = UnityEngine.Object.FindObjectsOfType<clocktower>()[0];
		TrackTriggers.Increment();
		// One change turns the minute hand 60 times as far as the hour hand: 5.9016 against 0.0984
		// degrees.
		Assert.Equal(-0.09836066, Game.Angle(clock.hourPivot), 4);
		Assert.Equal(-5.9016395, Game.Angle(clock.minutePivot), 4);
	}

	[Fact]
	public void ChurchLeadsToThePoliceScene() {
		Load("town");
		Play("1 up");
		Play("0.1 action");
		Play("1");
		Assert.Null(Player);
		Assert.Contains("sound: churchbell", Play("7"));
		Play("0.5");
		Assert.Equal("policescene", Application.loadedLevelName);
	}

	[Fact]
	public void PoliceDialogueLeadsToSunrise() {
		Load("policescene");
		Play("7.1");
		Assert.Matches("\"Police: line 1b?\"", Game.Screen());
		Assert.Null(GameObject.Find("citizen camera"));
		for (int i = 2; i <= 20; i++) {
			Play("0.1 action");
		}
		Assert.Contains("\"Police: line 20\"", Game.Screen());
		Play("0.1 action");
		Play("1");
		Assert.Equal("sunrisescene", Application.loadedLevelName);
	}

	[Fact]
	public void SunriseWalk() {
		Load("sunrisescene");
		Play("1 right");
		Assert.Equal(3, Player.transform.position.x, 3);
		Assert.Equal(-.5f, Player.transform.position.z);
	}

	[Fact]
	public void LocalizerTranslatesAndSwitchesLanguage() {
		PlayerPrefs.SetInt("lang", 1);
		// The text is read anew from a file saved with a final newline.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "translation.csv");
		string csv = File.ReadAllText(file);
		typeof(Localizer).GetField("dictionary", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		File.WriteAllText(file, csv + "\n");
		try {
			Load("policescene");
		} finally {
			// Puts the file back even if loading fails, so later runs read it unchanged.
			File.WriteAllText(file, csv);
		}
		Play("7.1");
		Assert.Matches("\"Polizei: Zeile 1b?\"", Game.Screen());
		PlayerPrefs.SetInt("lang", 0);
		var ui = new GameObject("ui").AddComponent<UnityEngine.UI.Text>();
		ui.text = "%d2%";
		ui.gameObject.AddComponent<Localizer>().fonts = new[] { new Font(), new Font() };
		Play("0.1");
		Assert.Equal("Citizen: line 2", ui.text);
		// The static language is switched directly; the UI text follows on the next frame.
		Localizer.lang = 1;
		Play("0.1");
		Assert.Equal("Buerger: Zeile 2", ui.text);
		Localizer.lang = 0;
		Play("0.1");
		Assert.Equal("Citizen: line 2", ui.text);
	}

	[Fact]
	public void TitleTextWobbles() {
		Load("titlescene");
		Play("0.6");
		GameObject title = GameObject.Find("title");
		Assert.NotEqual(1, title.transform.localScale.x);
		Assert.InRange(title.GetComponent<TextMesh>().color.r, .5f, 1);
	}

	[Fact]
	public void EscapeFadesToTitleThenQuitsAndFTogglesFullscreen() {
		Load("town");
		Play("0.1 f");
		Assert.True(UnityEngine.Screen.fullScreen);
		// Full screen takes the desktop width of 1920 from Screen.currentResolution.
		Assert.Equal(1920, UnityEngine.Screen.width);
		Play("0.1 f");
		Assert.False(UnityEngine.Screen.fullScreen);
		Play("0.1 esc");
		// The first escape only starts the fade to the title scene.
		Assert.False(Host.quit);
		Play("0.5");
		Assert.Equal("titlescene", Application.loadedLevelName);
		Play("0.1 esc");
		Assert.True(Host.quit);
		// Host.quit is static and Game.Play runs no frames while it is set, so later tests need it
		// cleared.
		Host.quit = false;
	}

	[Fact]
	public void OneFaderAndEscToLiveOn() {
		Load("town");
		Fader fader = UnityEngine.Object.FindObjectsOfType<Fader>()[0];
		Load("town");
		// Assert.Same ties the one remaining Fader to the one found before the reload.
		Assert.Same(fader, Assert.Single(UnityEngine.Object.FindObjectsOfType<Fader>()));
		Assert.Single(UnityEngine.Object.FindObjectsOfType<EscTo>());
	}
}

using UnityEngine;

public static class TrackTriggers {
	static int count = 0;

	public static int Count() {
		return count;
	}

	/// <summary>
	/// Counts one scenery change; the clock tower ticks with each.
	/// </summary>
	public static void Increment() {
		count++;
		clocktower.Tick();
	}

	/// <summary>
	/// Past thirty seven changes, the count at which CreateSprite forces the respawn.
	/// </summary>
	public static bool Phase2() {
		return count > 37;
	}
}

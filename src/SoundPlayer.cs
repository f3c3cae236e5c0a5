using UnityEngine;

public class SoundPlayer : MonoBehaviour {
	public AudioClip[] blips;
	AudioSource source;

	private static SoundPlayer _soundPlayer;

	void Awake() {
		// PlayBlip goes through this static, as clocktower's Tick does.
		_soundPlayer = this;
		source = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Blip 0 is select, 1 the church bell, 2 the bike bell, 4 the move.
	/// </summary>
	public static void PlayBlip(int i) {
		_soundPlayer.source.PlayOneShot(_soundPlayer.blips[i]);
	}
}

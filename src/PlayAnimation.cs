/*
 * A lighter one-time trigger: it plays the player's spraypaint animation, hides toDisable at once,
 * shows toEnable after waitspawn seconds and advances TrackTriggers, switching the player to its
 * particle look in phase 2. Its animating flag is separate from CreateSprite's.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimation : MonoBehaviour {
	public GameObject toEnable;
	public GameObject toDisable;
	public float waitspawn = 0.3f;
	public static bool animating = false;
	private bool dead = false;
	private bool started = false;

	public void Triggered() {
		if (started || dead) {
			return;
		}

		SoundPlayer.PlayBlip(0);

		Animator a = GameObject.Find("Player").GetComponent<Animator>();
		a.Play("spraypaint");

		if (toDisable != null) {
			toDisable.SetActive(false);
		}

		if (toEnable != null) {
			StartCoroutine("Transform");
		}
		// Set even when nothing is enabled, so every later Triggered call returns early.
		dead = true;
	}

	IEnumerator Transform() {
		GameObject player = GameObject.Find("Player");

		animating = true;

		yield return new WaitForSeconds(waitspawn);

		toEnable.SetActive(true);

		animating = false;
		TrackTriggers.Increment();
		if (TrackTriggers.Phase2()) {
			// Looked up again after the wait so the change applies to whichever Player object
			// exists then.
			player = GameObject.Find("Player");
			player.GetComponent<PlayerControl2D>().ps.gameObject.SetActive(true);
			player.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
}

/*
 * Runs a one-time scene change when a Triggered message arrives: it turns some objects off and
 * others on, can tween the player first, then hides and respawns or reshows the player and
 * advances the TrackTriggers count. The static animating flag stays raised for the whole
 * coroutine, and the player controllers read it to stop movement. Once Triggered has run, dead
 * makes every later call return early.
 */
using UnityEngine;
using System.Collections;

public class CreateSprite : MonoBehaviour {
	public GameObject toEnable;
	public GameObject toEnable2;
	public GameObject toDisable;
	public GameObject toDisable2;
	public bool respawnplayer = true;
	private bool dead;
	public float waitTime = 1.0f;
	public static bool animating = false;

	private bool started = false;
	public float lerpTime = 0;
	public GameObject lerpTargetPos;

	public void Triggered() {
		if (started || dead) {
			return;
		}
		SoundPlayer.PlayBlip(0);
		// Without a toEnable target there is nothing to animate, so the disables happen at once.
		if (toEnable != null) {
			StartCoroutine("Transform");
		} else {
			if (toDisable != null) {
				toDisable.SetActive(false);
			}
			if (toDisable2 != null) {
				toDisable2.SetActive(false);
			}
		}
		dead = true;
	}

	IEnumerator Transform() {
		GameObject player = GameObject.Find("Player");

		animating = true;

		if (lerpTime > 0) {
			SoundPlayer.PlayBlip(4);
			Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
			// Kinematic so physics does not push against the tween; the wait below matches
			// lerpTime, so physics returns once the move is done.
			rb.isKinematic = true;

			iTween.MoveTo(player, lerpTargetPos.transform.position, lerpTime);

			yield return new WaitForSeconds(lerpTime);
			rb.isKinematic = false;
		}

		if (toDisable != null) {
			toDisable.SetActive(false);
		}
		if (toDisable2 != null) {
			toDisable2.SetActive(false);
		}
		// toEnable is set here because Triggered only starts this coroutine when it is.
		toEnable.SetActive(true);

		SetZ.Set(toEnable);

		if (toEnable2 != null) {
			toEnable2.SetActive(true);
			SetZ.Set(toEnable2);
		}
		//for animation
		player.SetActive(false);

		yield return new WaitForSeconds(waitTime);

		Vector3 initplayerpos = PlayerControl2D.initpos;

		GameObject playerprefab = PlayerPrefab.playerPrefab;
		// Respawn rebuilds the player from the prefab at the position its controller recorded in
		// Start; otherwise the same object is reactivated.
		if (respawnplayer || TrackTriggers.Count() == 37) {
			// The old player is removed immediately so only the new instance carries the name
			// Player.
			DestroyImmediate(player);
			player = Instantiate(playerprefab, initplayerpos, Quaternion.identity);
			player.name = "Player";
			player.SetActive(true);
			// The camera still points at the destroyed object, so it is given the new one.
			CameraFollow cf = Camera.main.GetComponent<CameraFollow>();
			cf.target = player;
			yield return new WaitForSeconds(.1f);
		} else {
			player.SetActive(true);
		}

		animating = false;
		// Counted only after animating is cleared; once TrackTriggers reports phase 2, the player
		// is drawn by its particle system instead of its sprite.
		TrackTriggers.Increment();
		if (TrackTriggers.Phase2()) {
			player.GetComponent<PlayerControl2D>().ps.gameObject.SetActive(true);
			player.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
}

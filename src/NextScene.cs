/*
 * Runs a timed exit when Triggered: player input and particle emission stop, the player is hidden
 * and moved to the church so the camera drifts there at half speed, a sound plays, and the scene
 * fades to policescene.
 */
using UnityEngine;
using System.Collections;

public class NextScene : MonoBehaviour {
	public GameObject church;
	public GameObject player;

	public void Triggered() {
		StartCoroutine("SwitchScene");
		SoundPlayer.PlayBlip(0);
	}

	IEnumerator SwitchScene() {
		player = GameObject.Find("Player");
		player.GetComponent<PlayerControl2D>().enabled = false;
		player.GetComponent<PlayerControl2D>().ps.enableEmission = false;
		yield return new WaitForSeconds(1f);

		player.SetActive(false);
		player.transform.position = church.transform.position;
		CameraFollow cf = Camera.main.GetComponent<CameraFollow>();
		// The halved speed stays on the camera component for the rest of the scene.
		cf.speed = cf.speed / 2f;
		yield return new WaitForSeconds(3f);
		SoundPlayer.PlayBlip(1);

		yield return new WaitForSeconds(4f);
		Fader.LoadLevel("policescene");
	}
}

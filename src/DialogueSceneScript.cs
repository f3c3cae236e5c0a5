/*
 * Plays a fixed two-speaker exchange: each pair in dialogue is a speaker flag, p or c, followed by
 * a marker string, and each Action press switches to that speaker's camera and text. After the
 * last pair, one more press turns both cameras off and loads sunrisescene.
 */
using UnityEngine;
using System.Collections;

public class DialogueSceneScript : MonoBehaviour {
	public GameObject camCit;
	public GameObject camPol;

	public TextMesh textCit;
	public TextMesh textPol;

	string[] dialogue = {"p","%d1%", "c","%d2%", "p","%d3%", "c","%d4%", "c","%d5%", "c","%d6%", "c","%d7%", "c","%d8%", "c","%d9%", "c","%d10%", "c","%d11%", "c","%d12%", "c","%d13%", "c","%d14%", "c","%d15%", "c","%d16%", "p","%d17%", "c","%d18%", "c","%d19%", "p","%d20%"};

	void Start() {
		// Random.Range with ints excludes the upper bound, so half the time the opening line uses
		// the alternate marker.
		if (Random.Range(0, 2) == 0) {
			dialogue[1] = "%d1b%";
		}
		StartCoroutine("PlayDialogue");
	}


	IEnumerator PlayDialogue() {
		yield return new WaitForSeconds(7f);

		int position = 0;
		// Ends once position reaches the array length; with 40 entries the last pair shown starts
		// at index 38.
		while (position+1 < dialogue.Length) {
			// The first pair shows without a press; later pairs each need a new press, since
			// GetButtonDown is true only on the frame it was pressed.
			if (Input.GetButtonDown("Action") || position == 0) {
				if (position > 0) {
					SoundPlayer.PlayBlip(0);
				}
				if (dialogue[position] == "p") {
					camCit.SetActive(false);
					camPol.SetActive(true);

					textPol.GetComponent<SmartTextMesh>().UnwrappedText = dialogue[position+1];
					textPol.GetComponent<SmartTextMesh>().NeedsLayout = true;
				} else {
					camPol.SetActive(false);
					camCit.SetActive(true);
					textCit.GetComponent<SmartTextMesh>().UnwrappedText = dialogue[position+1];
					textCit.GetComponent<SmartTextMesh>().NeedsLayout = true;
				}
				position = position + 2;
			}
			yield return null;
		}

		while (true) {
			if (Input.GetButtonDown("Action")) {
				SoundPlayer.PlayBlip(0);
				break;
			}
			yield return null;
		}

		camCit.SetActive(false);
		camPol.SetActive(false);
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("sunrisescene");
	}

	void Update() {
	}
}

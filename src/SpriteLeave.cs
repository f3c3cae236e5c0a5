using UnityEngine;
using System.Collections;

public class SpriteLeave : MonoBehaviour {
	public string ToSay;

	public void Triggered() {
		FindObjectsOfType<DialogueScript>()[0].Say(ToSay, gameObject);
		StartCoroutine("Leave");
	}

	IEnumerator Leave() {
		// The sprite leaves once its line is dismissed.
		while (DialogueScript.displaying) {
			yield return null;
		}
		gameObject.SetActive(false);
	}
}

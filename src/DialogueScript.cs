/*
 * Shows a single speech line until Action is pressed, through the static displaying flag that the
 * player controllers read to freeze movement.
 */
using UnityEngine;

public class DialogueScript : MonoBehaviour {
	public static bool displaying = false;

	public SmartTextMesh tm;

	public void Say(string text, GameObject target = null) {
		tm.UnwrappedText = text;
		tm.NeedsLayout = true;
		displaying = true;
		
		if (target != null) {
			// One unit below the target, at z -1, the same depth the player controller gives
			// fg-tagged objects.
			Vector3 newPos = target.transform.position - Vector3.up;
			newPos.z = -1;
			tm.transform.position = newPos;
		}
	}

	void Start() {
		displaying = false;
	}
	void Update() {
		if (displaying && Input.GetButtonDown("Action")) {
			tm.UnwrappedText = string.Empty;
			tm.NeedsLayout = true;
			displaying = false;
		}
	}
}

using UnityEngine;

public class SetZ {
	/// <summary>
	/// Gives a newly enabled object and its children the depth that PlayerControl2D.Start gives
	/// the scene: bg at 300, fg at minus one, other sprites by their bottom edge.
	/// </summary>
	public static void Set(GameObject root) {
		foreach (Transform t in root.GetComponentsInChildren<Transform>()) {
			Vector3 v = t.position;
			SpriteRenderer s = t.GetComponent<SpriteRenderer>();
			if (t.gameObject.tag == "bg") {
				v.z = 300;
			} else if (t.gameObject.tag == "fg") {
				v.z = -1;
			} else if (t.gameObject.tag != "ignorezset" && s != null) {
				v.z = v.y - s.bounds.extents.y;
			}
			t.position = v;
		}
	}
}

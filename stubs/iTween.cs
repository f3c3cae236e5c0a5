// Replaces iTween, the outside tweening library: MoveTo alone, as CreateSprite calls it.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from;
	Vector3 to;
	float start;
	float time;

	// Moves target from where it is to position over time seconds, then stops.
	public static void MoveTo(GameObject target, Vector3 position, float time) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.start = Time.time;
		tween.time = time;
	}

	void Update() {
		float k = Mathf.Clamp01((Time.time - start) / time);
		transform.position = from + (to - from) * k;
		if (k >= 1) {
			Destroy(this);
		}
	}
}

/*
 * Eases this camera toward a target each physics step, keeping its own z; with no target it uses
 * the object named Player.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public GameObject target;
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if (target == null) {
			target = GameObject.Find("Player");
		}

		Vector2 current = new Vector2(transform.position.x, transform.position.y);
		Vector2 targetpos = new Vector2(target.transform.position.x, target.transform.position.y);

		// Speed 1 at a 0.02 s step closes 2% of the remaining gap each step.
		current = Vector2.Lerp(current, targetpos, Time.fixedDeltaTime*speed);

		transform.position = new Vector3(current.x, current.y, transform.position.z);
	}
}

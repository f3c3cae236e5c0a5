/*
 * The same movement as PlayerControl2D without the bell audio or the scene-wide depth setup: input
 * is clamped to length 1, scaled per step, and skipped while dialogue shows or CreateSprite
 * animates. LateUpdate sets z from the sprite's bottom edge each frame.
 */
using UnityEngine;

public class PlayerControl2DSunset : MonoBehaviour {
	CapsuleCollider2D cc2d;
	Rigidbody2D rb2d;
	Animator a;
	public static Vector3 initpos;

	public float animspeed = 1f;
	public float speed = 1f;

	void Start() {
		initpos = transform.position;
		a = GetComponent<Animator>();
		rb2d = GetComponent<Rigidbody2D>();
		cc2d = GetComponent<CapsuleCollider2D>();
	}

	void FixedUpdate() {
		if (DialogueScript.displaying) {
			a.SetFloat("speed", 0);
			return;
		}
		Vector3 v = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f);
		if (v.magnitude > 1) {
			v.Normalize();
		}
		a.SetFloat("speed", v.magnitude * animspeed);
		v *= Time.deltaTime * speed;
		if (CreateSprite.animating) {
			return;
		}
		transform.position += v;
		rb2d.AddForce(v);
	}

	void LateUpdate() {
		Vector3 v = transform.position;
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		v.z = v.y - s.bounds.extents.y;

		transform.position = v;
	}
}

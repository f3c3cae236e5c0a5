/*
 * Drives the main player from the movement axes, fades the belltower's audio by distance and keeps
 * depth sorted by height. Start records the spawn point that CreateSprite respawns to and assigns
 * z across the scene; LateUpdate repeats the sort for the player each frame. Movement halts while
 * DialogueScript.displaying or CreateSprite.animating is set.
 */
using UnityEngine;

public class PlayerControl2D : MonoBehaviour {
	CapsuleCollider2D cc2d;
	Rigidbody2D rb2d;
	Animator a;
	public static Vector3 initpos;

	public float animspeed = 1f;
	public float speed = 1f;

	AudioSource clocktower;
	public float audioDistanceMax;
	public float audioDistanceMin;

	public ParticleSystem ps;

	void Start() {
		clocktower = GameObject.Find("belltower").GetComponent<AudioSource>();

		initpos = transform.position;
		a = GetComponent<Animator>();
		rb2d = GetComponent<Rigidbody2D>();
		cc2d = GetComponent<CapsuleCollider2D>();

		GameObject[] allObjects = GameObject.FindObjectsOfType<GameObject>();
		foreach (GameObject g in allObjects) {
			// bg objects go to z 300 and fg to -1; ignorezset objects and objects without a sprite
			// keep their z.
			if (g.tag == "bg") {
				Vector3 v = g.transform.position;
				v.z = 300;
				g.transform.position = v;
			} else if (g.tag == "fg") {
				Vector3 v = g.transform.position;
				v.z = -1;
				g.transform.position = v;
			} else if (g.tag != "ignorezset") {
				Vector3 v = g.transform.position;
				SpriteRenderer s = g.GetComponent<SpriteRenderer>();
				if (s == null) {
					continue;
				}
				// z follows the sprite's bottom edge, so objects lower on screen get smaller z; a
				// sprite at y 2 with half-height 0.5 gets z 1.5.
				v.z = v.y - s.bounds.extents.y;

				g.transform.position = v;
			}
		}
	}

	void FixedUpdate() {
		if (DialogueScript.displaying) {
			a.SetFloat("speed", 0);
			return;
		}
		Vector3 v = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f);
		// Clamps diagonals: input (1, 1) has length about 1.41 and is scaled to 1, while shorter
		// input stays as is.
		if (v.magnitude > 1) {
			v.Normalize();
		}
		a.SetFloat("speed", v.magnitude * animspeed);
		v *= Time.deltaTime * speed;
		// The animator gets the speed before this check, so the walk cycle still plays while a
		// CreateSprite sequence holds the player still.
		if (CreateSprite.animating) {
			return;
		}
		transform.position += v;
		rb2d.AddForce(v);

		Vector2 current = new Vector2(transform.position.x, transform.position.y);
		Vector2 targetpos = new Vector2(clocktower.transform.position.x, clocktower.transform.position.y);
		float dist = Vector2.Distance(current, targetpos);

		// Linear falloff: full volume inside audioDistanceMin, silent beyond audioDistanceMax;
		// with 2 and 10, a distance of 6 gives 0.5.
		float vol = 1f - Mathf.Clamp01((dist - audioDistanceMin) / (audioDistanceMax - audioDistanceMin));
		clocktower.volume = vol;
	}

	void LateUpdate() {
		Vector3 v = transform.position;
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		v.z = v.y - s.bounds.extents.y;

		transform.position = v;
	}
}

/*
 * An interactable marker: while any collider is inside its trigger, a highlight value eases toward
 * 1, driving the sprite's wobble, rotation and grey-to-cyan tint, and the label shows. An Action
 * press sends Triggered to the components on this object and plays a half-second grow-and-fade.
 * acting is never cleared here, so each marker acts once.
 */
using UnityEngine;
using System.Collections;

public class SelectorActionable : MonoBehaviour {
	public float rotateSpeed = 30f;
	public float scaleWobbleSpeed = 10f;
	public float scaleWobbleAmount = 0.05f;
	public float basicScale = 10f;

	public GameObject childSprite;
	GameObject childText;

	bool inside = false;
	float param;
	public bool acting = false;
	public float lerpspeed = 0.1f;
	public bool triggered = false;

	float alpha = 1.0f;

	void Start() {
		childText = transform.GetComponentInChildren<TextMesh>().gameObject;
	}

	public void OnTriggerEnter2D(Collider2D other) {
		inside = true;
	}

	public void OnTriggerExit2D(Collider2D other) {
		inside = false;
	}

	void FixedUpdate() {
		if (inside) {
			// Moves a fraction of the remaining gap each physics step; lerpspeed 0.1 at a 0.02 s
			// step closes 0.2% per step.
			param = Mathf.Lerp(param, 1f, Time.fixedDeltaTime * lerpspeed);
		} else {
			param = Mathf.Lerp(param, 0f, Time.fixedDeltaTime * lerpspeed);
		}
	}

	void Update() {
		childSprite.transform.localScale = basicScale * (1 + param * Mathf.Sin(Time.time * scaleWobbleSpeed) * scaleWobbleAmount) * Vector3.one;
		
		if (!acting) {
			childText.SetActive(inside);
		}

		if (inside) {
			childSprite.transform.localRotation *= Quaternion.AngleAxis(Time.deltaTime * rotateSpeed, Vector3.forward);
			
			if (Input.GetButtonDown("Action")) {
				if (!acting) {
					StartCoroutine("DoAction");
				}
			}
		}

		SpriteRenderer spr = childSprite.GetComponent<SpriteRenderer>();
		Color lerp = Color.Lerp(Color.gray, Color.cyan, param);
		lerp.a = alpha;
		spr.color = lerp;
	}

	public IEnumerator DoAction() {
		SendMessage("Triggered", SendMessageOptions.DontRequireReceiver);
		acting = true;
		triggered = true;

		float time = 0f;
		Vector3 initscale = this.transform.localScale;
		// time rises by twice the frame time, so the loop runs about 0.5 s while scale grows
		// toward double and alpha fades to zero.
		while (time < 1.0f) {
			time += 2.0f * Time.deltaTime;
			this.transform.localScale = initscale * (1 + time);
			alpha = 1f - time;
			// The label blinks, on for the first 0.1 of each 0.2 of time, which is 0.05 s on and
			// 0.05 s off.
			childText.SetActive(time % 0.2f < .1f);
			yield return null;
		}

		childText.SetActive(false);
	}
}

/*
 * Makes a text mesh pulse: scale drifts each frame, and every randominterval seconds the drift
 * reverses and scale jumps to a random value near 1.
 */
using UnityEngine;

public class RandomTextRescale : MonoBehaviour {
	TextMesh tm;
	float t;
	public float speed = 1.0f;
	public float randominterval = 0.5f;
	public float amount = 0.2f;
	public float increasing = 1.0f;

	// Use this for initialization
	void Start () {
		tm = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = Vector3.one * (transform.localScale.x + (speed*amount*Time.deltaTime*increasing));
		t += Time.deltaTime;
		if (t > randominterval) {
			t = 0;
			increasing = -1 * increasing;
			if (increasing > 0) {
				// Growing starts below 1 and shrinking starts above it, by up to amount.
				transform.localScale = Vector3.one * (1f - Random.Range(0f, amount));
			} else {
				transform.localScale = Vector3.one * (1f + Random.Range(0f, amount));
			}
			// The grey shade falls as scale moves from 1; with amount 0.2 and scale 1.1, c is
			// 0.75, and it stays between 0.5 and 1.
			float c = (2f*amount - Mathf.Abs(1f-transform.localScale.x)) / (2f*amount);
			tm.color = new Color(c, c, c, 1);
			
		}
	}
}

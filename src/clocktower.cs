/*
 * Exposes the one clock instance registered in Awake through the static Tick, which turns both
 * hands by a negative angle about the z axis; the minute hand moves sixty times the hour hand's
 * angle each call.
 */
using UnityEngine;

public class clocktower : MonoBehaviour {
	public Transform hourPivot;
	public Transform minutePivot;

	private static clocktower _clocktower;

	/// <summary>
	/// Needs an instance to have run Awake first, or _clocktower is null.
	/// </summary>
	public static void Tick() {
		_clocktower.hourPivot.rotation = Quaternion.AngleAxis(-0.09836066f, Vector3.forward) * _clocktower.hourPivot.rotation;
		_clocktower.minutePivot.rotation = Quaternion.AngleAxis(-5.9016395f, Vector3.forward) * _clocktower.minutePivot.rotation;
	}

	void Awake() {
		_clocktower = this;
	}

	void Update () {
	}
}

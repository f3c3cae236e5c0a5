/*
 * Publishes the inspector-assigned player prefab through a static field in Awake, which
 * CreateSprite uses to respawn the player.
 */
using UnityEngine;

public class PlayerPrefab : MonoBehaviour {
	public GameObject player;
	public static GameObject playerPrefab;

	void Awake() {
		playerPrefab = player;
	}

	void Update() {
	}
}

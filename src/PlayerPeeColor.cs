/*
 * Tints the object named Player yellow when any collider enters this trigger, if a Player exists.
 */
using UnityEngine;

public class PlayerPeeColor : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other) {
    	GameObject g = GameObject.Find("Player");
    	if (g == null) {
    		return;
    	}
    	g.GetComponent<SpriteRenderer>().color = Color.yellow;
    }
}

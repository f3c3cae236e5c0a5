using UnityEngine;

public class BikeRingRing : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D other) {
	    Debug.Log(other.name);
	    // Only rings while the trigger count is short of phase two, so the bell stops once the
	    // scenery has changed.
	    if (other.name == "Player" && !TrackTriggers.Phase2()) {
		SoundPlayer.PlayBlip(2);
	    }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

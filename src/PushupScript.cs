using UnityEngine;

public class PushupScript : MonoBehaviour {
	int count = 0;
	public SpriteLeave leaver;

	public void Increment() {
		count++;
		string toSay = Localizer.DoReplace("%pushup%");
		// Every zero in the localized line is replaced, including zeros inside the count itself.
		toSay = toSay.Replace("0", count.ToString());
		leaver.ToSay = toSay;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

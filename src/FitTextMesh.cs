/*
 * Each frame sizes and places this background box, a child of a text mesh, to fit the text's
 * rendered bounds plus border and offset values, and hides it while the text is blank.
 */
using UnityEngine;

public class FitTextMesh : MonoBehaviour {
    public TextMesh tm;
    float lastWidth = 1;
    float lastHeight = 1;
    string lastText = string.Empty;

    public float yborder = -0.2f;
    public float xborder = .2f;
    public float yoffset = .07f;
    public float xoffset = -.05f;

    void Start() {
    	tm = transform.parent.GetComponent<TextMesh>();

		SetBox();
    }

    void SetBox() {
		if (tm.text.Trim() == string.Empty) {
			GetComponent<MeshRenderer>().enabled = false;
		} else {
			GetComponent<MeshRenderer>().enabled = true;
		}
    	Transform t = transform.parent.parent;
    	Vector3 p = transform.parent.position;
    	Quaternion r = transform.parent.rotation;

    	// The parent is detached and reset to the origin with no rotation so its bounds are
    	// measured axis-aligned; the saved parent, position and rotation are restored afterwards.
    	transform.parent.parent = null;
		transform.parent.position = Vector3.zero;
		transform.parent.rotation = Quaternion.identity;

		MeshRenderer mr = tm.GetComponent<MeshRenderer>();
		Bounds b = mr.bounds;

		Vector3 size = b.size;
		size.x += xborder;
		size.y += yborder;

		Vector3 center = b.center;
		center.x += xoffset;
		center.y += yoffset;

		transform.position = center + Vector3.forward * .01f + Vector3.right * xborder/2 + Vector3.up * yborder/2;
		// Divided by the parent's x scale because this box inherits that scale as its child.
		transform.localScale = size / transform.parent.localScale.x;

		transform.parent.rotation = r;
		transform.parent.position = p;
		transform.parent.parent = t;
    }

   void Update() {
   		SetBox();
   }
}

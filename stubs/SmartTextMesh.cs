// Replaces SmartTextMesh, the outside text layout component: it lays UnwrappedText into the
// TextMesh beside it whenever NeedsLayout is set.
using UnityEngine;

public class SmartTextMesh : MonoBehaviour {
	public string UnwrappedText = string.Empty;
	public bool NeedsLayout;

	// Late, so a line set in Update or a coroutine shows the same frame; a Localizer added after
	// this component then translates its markers.
	void LateUpdate() {
		if (NeedsLayout) {
			GetComponent<TextMesh>().text = UnwrappedText;
			NeedsLayout = false;
		}
	}
}

// Stand-in for 2D Toolkit's text and UI (tk2dTextMesh, tk2dUIItem, tk2dUIToggleButton): text is kept,
// and a click that the host makes is sent as a message. Nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}

public class tk2dUIItem : MonoBehaviour {
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	/// <summary>A toggle on the same object flips first; then the target gets the message, with this item.</summary>
	public void Click() {
		var toggle = GetComponent<tk2dUIToggleButton>();
		if (toggle != null)
			toggle.IsOn = !toggle.IsOn;
		sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
	}
}

public class tk2dUIToggleButton : MonoBehaviour {
	public bool IsOn = true;
}

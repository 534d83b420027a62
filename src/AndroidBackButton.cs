using UnityEngine;

/// <summary>
/// Lets the Android back key press the button on this object while it is not disabled and the button is on.
/// </summary>
public class AndroidBackButton : MonoBehaviour {

	public bool disabled;

	void Update () {
		tk2dButton button = GetComponent<tk2dButton> ();
		if (!disabled && button.enabled && Input.GetKeyDown (KeyCode.Escape)) {
			button.targetObject.SendMessage (button.messageName);
		}
	}
}

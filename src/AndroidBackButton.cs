using UnityEngine;

/// <summary>
/// Lets the Android back key press the button on this object; while disabled neither the key nor a tap works.
/// </summary>
public class AndroidBackButton : MonoBehaviour {

	public bool disabled;

	void Update () {
		tk2dButton button = GetComponent<tk2dButton> ();
		button.enabled = !disabled;
		if (!disabled && Input.GetKeyDown (KeyCode.Escape)) {
			button.targetObject.SendMessage (button.messageName);
		}
	}
}

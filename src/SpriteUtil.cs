/*
 * Static helpers that set part of a transform's local position or scale and keep the rest, swap a
 * tk2d sprite or TextMeshPro text, and toggle tk2d buttons.
 */
using UnityEngine;

public class SpriteUtil {

	public static void setX(Transform t, float x){
		t.localPosition = new Vector3 (x, t.localPosition.y, t.localPosition.z);
	}

	public static void setY(Transform t, float y){
		t.localPosition = new Vector3 (t.localPosition.x, y, t.localPosition.z);
	}

	public static void setXY(Transform t, float x, float y){
		t.localPosition = new Vector3 (x, y, t.localPosition.z);
	}

	public static void setScaleXY(Transform t, float x, float y){
		t.localScale = new Vector3 (x, y, t.localScale.z);
	}

	public static void setScaleY(Transform t, float y){
		t.localScale = new Vector3 (t.localScale.x, y, t.localScale.z);
	}

	public static void updateImage(Transform t, string name){
		t.GetComponent<tk2dBaseSprite> ().SetSprite (name);
	}

	public static void updateText(Transform t, string s){
		t.GetComponent<TMPro.TextMeshPro> ().text = s;
	}

	// Switches every button on screen on or off.
	public static void enableUI(bool b){
		// Buttons on inactive objects are not found and keep their state.
		foreach (tk2dButton button in Object.FindObjectsOfType<tk2dButton> ()) {
			button.enabled = b;
		}
	}

	public static void disableUIForSec(){
		enableUI (false);
		// After one second, every button found at that moment is enabled, even ones that were off
		// before the call.
		LeanTween.delayedCall (1f, () => {
			enableUI (true);
		});
	}
}

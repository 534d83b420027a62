/*
 * Copies the whole screen into a new texture on each call and also keeps it in Texture.
 */
using UnityEngine;

public class ScreenCapture : MonoBehaviour {

	[HideInInspector]
	public Texture2D Texture;

	public Texture2D showScreen(){
		Texture = new Texture2D (Screen.width, Screen.height);
		Texture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		Texture.Apply ();
		return Texture;
	}
}

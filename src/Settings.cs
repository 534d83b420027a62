/*
 * Message receivers for settings buttons: two open external pages with Application.OpenURL, and
 * one starts the no-ads purchase.
 */
using UnityEngine;

public class Settings : MonoBehaviour{

	// Use this for initialization
	void Start () {
		
	}

	void openTrio () {
		Application.OpenURL ("market://details?id=com.example.trio");
	}
	void buyNoads () {
		GameModel.GetInstance ().billingManager.buyNoads ();
	}

	void openTwitter () {
		Application.OpenURL ("http://twitter.com/examplestudio");
	}
}

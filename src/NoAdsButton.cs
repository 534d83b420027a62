using UnityEngine;

public class NoAdsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides the button once ads have been removed; also checked on each enable.
		gameObject.SetActive(!PrefsManager.isNoAds());
	}
	void OnEnable(){
		gameObject.SetActive(!PrefsManager.isNoAds());	
	}
	// Update is called once per frame
	void Update () {
	
	}
}

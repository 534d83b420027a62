using UnityEngine;

public class IphoneXLayer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		if (ScreenManager.IsIphoneX) {
			// The Aligner is expected to start disabled; enabling it here runs its Start.
			// IsIphoneX must already be set.
			GetComponent<Aligner>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

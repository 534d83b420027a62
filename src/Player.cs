using UnityEngine;

/// <summary>
/// The rolling ball: it rolls while enabled and stands still while the tutorial help is read.
/// </summary>
public class Player : MonoBehaviour {

	public TutorialBehaviour tutorial;
	public float speed = 4f;
	public float distance;
	public float tutorialDistance = 8f;

	void Update () {
		if (Tutorial.State == Tutorial.READ || Tutorial.State == "wait") {
			return;
		}
		distance += speed * Time.deltaTime;
		if (tutorialDistance > 0 && distance >= tutorialDistance) {
			tutorial.showHelp ();
		}
	}

	public void resetDistance(){
		distance = 0;
	}

	public void resetParam(){
		enabled = true;
	}

	void OnCollisionEnter(){
		if (!enabled) {
			return;
		}
		enabled = false;
		if (PrefsManager.getVibro () == 1) {
			Handheld.Vibrate ();
		}
		GUIManager.Instance.showContinue ();
	}

	void OnTriggerEnter(Collider other){
		CoinCollider coin = other.GetComponent<CoinCollider> ();
		if (coin != null) {
			coin.collect ();
		}
	}
}

/*
 * Fills the shop's cards from the world's skins by index and its video buttons from their listed
 * skins, hiding a button once its skin is open. Closing hides the shop and, if the static
 * NEED_RESTART flag is set, clears it and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopView : MonoBehaviour {

	public static bool NEED_RESTART;
	public CardIconBehaviour[] cards;
	public BallForVideoButton[] videoButtons;
	// Skins that are opened by watching videos, one per video button.
	private static readonly int[] VIDEO_SKINS = new int[]{ 5, 11, 18 };

	public void show(){
		gameObject.SetActive (true);
		for (int i = 0; i < cards.Length; i++) {
			cards [i].init (WorldBehaviour.Instance.getSkin (i).cardType);
		}
		for (int i = 0; i < videoButtons.Length; i++) {
			videoButtons [i].init (WorldBehaviour.Instance.getSkin (VIDEO_SKINS [i]));
			videoButtons [i].gameObject.SetActive (!PrefsManager.isCharOpen (VIDEO_SKINS [i]));
		}
	}

	private void showTelbetorBall(){
		foreach (int skin in VIDEO_SKINS) {
			// A stored 0 under the skin's card key opens that skin; a missing key reads -1 and
			// opens nothing.
			if (PlayerPrefs.GetInt ("card" + skin, -1) == 0) {
				GameModel.GetInstance ().openCharByID (skin);
			}
		}
	}

	private void close(){
		gameObject.SetActive (false);
		if (NEED_RESTART) {
			NEED_RESTART = false;
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}
	}
}

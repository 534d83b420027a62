/*
 * Coordinates the screens from the GUI object: Awake publishes it as Instance, and Start resets
 * the score, opens the daily bonus when one is due and plays the start menu. startGame hides the
 * title and half a second later finishStartMenuAnimation closes the menus and either opens the
 * tutorial or shows the score and starts the rolling sound, then resets the player. loseGame
 * closes the continue offer, moves the score to the final view, prepares the share preview and
 * opens the final popup.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Runs the game's screens: start menu, tutorial or score, continue offer, final view, shop and popups.
/// </summary>
public class GUIManager : MonoBehaviour {

	public static GUIManager Instance;
	public TMP_FontAsset font_abc;
	public TMP_FontAsset font_ierogliph;
	public FinalView final_popup;
	public DailyBonusBehaviour dailybonus_popup;
	public GameObject lblScore;
	public GameObject bg;
	public StartAnimation startMenu;
	public TutorialBehaviour tutorial;
	public ContinueBehaviour continuePopup;
	public ShopView shop;
	public VideoAdBehaviour videoAdPopup;
	public ShareButton shareButton;
	private const string LEADERBOARD = "best_score";

	void Awake () {
		Instance = this;
	}

	void Start () {
		GameModel game = GameModel.GetInstance ();
		game.resetScore ();
		if (game.dailyBonus.bonusAvailable ()) {
			dailybonus_popup.show (game.dailyBonus.getBonusIndex ());
		}
		startMenu.showAnimation ();
	}

	private void startGame(){
		startMenu.title.hide ();
		LeanTween.delayedCall (0.5f, finishStartMenuAnimation);
	}

	public void finishStartMenuAnimation(){
		startMenu.gameObject.SetActive (false);
		dailybonus_popup.gameObject.SetActive (false);
		continuePopup.gameObject.SetActive (false);
		bg.SetActive (false);
		PrefsManager.addPlayingGame ();
		// Whether the tutorial was already shown picks the path, and Tutorial.State is set to
		// start or finish to match.
		if (!PrefsManager.tutorialShowed ()) {
			Tutorial.State = "start";
			tutorial.show (true);
		} else {
			Tutorial.State = "finish";
			lblScore.GetComponent<ScoreLabel> ().show ();
			SoundManager.FadeInLoopSound (GameAudio.Instance.roll);
		}
		WorldBehaviour.Instance.player.resetParam ();
	}

	public void showContinue(){
		continuePopup.show ();
	}

	public void loseGame(){
		continuePopup.gameObject.SetActive (false);
		lblScore.SendMessage ("showFinal");
		shareButton.readyShowPreview ();
		shareButton.showPreview ();
		TelbetorPromo.RequestTelbetorPromo ();
		final_popup.gameObject.SetActive (true);
	}

	public void showBG(System.Action callback){
		bg.SetActive (true);
		if (callback != null) {
			callback ();
		}
	}

	public void openShop(){
		shop.show ();
	}

	public void showVideoAdPopup(){
		videoAdPopup.show ();
	}

	public void reportScore(){
		// Reports the saved best score, not the current one, and ignores the result.
		Social.ReportScore (GameModel.GetInstance ().bestScore, LEADERBOARD, (bool success) => {});
	}

	public void shareScreen(){
		// Once sharing ends, the UI is turned back on and the final view's share lock is hidden.
		ShareSheet.Share (GetComponent<ScreenCapture> ().Texture, () => {
			SpriteUtil.enableUI (true);
			final_popup.shareLocker.SetActive (false);
		});
	}
}

/*
 * Runs the tutorial overlay through the shared Tutorial.State string. showHelp sets READ and then
 * "wait" one second later, hideHelp sets "go", and hideTutorial sets "finish". Once the state is
 * "finish", showHelp and hideHelp do nothing.
 */
using UnityEngine;

public class TutorialBehaviour : MonoBehaviour {


	public GameObject message;
	public GameObject finalMessage;
	public Player player;


	void Start () {
	
	}
	void Update () {
	}
	private void finishRead(){
		Tutorial.State="wait";
	}
	public void showHelp(){
		if(Tutorial.State!="finish"){
			
			Tutorial.State=Tutorial.READ;
			LeanTween.delayedCall(1f,finishRead);
			message.SetActive(true);
		}
		
	}
	public void hideHelp(){
		if(Tutorial.State!="finish"){
			Tutorial.State="go";
			player.tutorialDistance=-1000;
			message.SetActive(false);

			// The final message appears only once BallCollider.OBSTACLE_NUMBER is above 3.
			if(BallCollider.OBSTACLE_NUMBER>3)
				finalMessage.SetActive(true);

		}

	}
	public void hideTutorial(){
		Tutorial.State="finish";
		GameModel.GetInstance().resetScore();
		// Saving progress, hiding the overlay and starting the roll sound happen only while the
		// overlay is active, so a repeated call only resets the score and shows the score label.
		if(this.gameObject.activeSelf){
			PrefsManager.finishTutorial();
			this.gameObject.SetActive(false);
			SoundManager.FadeInLoopSound(GameAudio.Instance.roll);
		}
		GUIManager.Instance.lblScore.GetComponent<ScoreLabel>().show();
	}
	public void resetDistance(){
		player.resetDistance();
	}
	public void show(bool b){
		this.gameObject.SetActive(b);
	}
}

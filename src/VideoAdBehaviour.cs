/*
 * Offers a reward for watching a video. show locks the other UI and opens the offer. showAd
 * listens for the video result, starts the video and hides the offer. A full result plays the coin
 * animation, whose completion calls close to unlock the UI and possibly announce a new ball; an
 * incomplete result only unlocks the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using TMPro;

public class VideoAdBehaviour : MonoBehaviour {

	public GameObject content;
	public CoinAnimation animation;
	public TextMeshPro lblReward;
	public tk2dButton btnYes;
	public tk2dButton btnNo;

	// Use this for initialization
	void Start () {
		lblReward.text = GameModel.GetInstance ().heyzapManager.REWARD_CRYSTALS + "";
	}
	void OnEnable(){
		// Refreshed on every enable, not only in Start, so the label follows the current reward
		// amount.
		lblReward.text = GameModel.GetInstance ().heyzapManager.REWARD_CRYSTALS + "";
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void show(){
		SpriteUtil.enableUI (false);
		gameObject.SetActive (true);
		content.gameObject.SetActive (true);
		btnNo.enabled = true;
		btnYes.enabled = true;
	}

	public void close(){
		SpriteUtil.enableUI (true);
		// Unhooked here because showMoney hooks close on every reward; without this, close would
		// run once more for each past reward.
		animation.AnimationComplete-= close;
		gameObject.SetActive (false);
		if (GameModel.GetInstance ().newCharAvailable ()) {
			LeanTween.dispatchEvent(GameEvents.SHOW_NEW_BALL);
		}
	}

	public void showAd(){
		LeanTween.addListener(GameEvents.VIDEO_REWARD, showMoney);
		LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
		Analytics.CustomEvent("video_rewards", new Dictionary<string, object>
			{
				{ "not_enough_coins", "click" },
			});
		GameModel.GetInstance ().heyzapManager.showReward ();
		SpriteUtil.disableUIForSec ();
		content.SetActive(false);
	}

	private void skipMoney(LTEvent _event){
		// Only the coin video's result counts as a skip that restores the UI; other flows' results
		// leave listeners in place.
		if((int)_event.data == (int)GameModel.RESULT_VIDEOREWARD.REWARD_INCOMPLETE){
			LeanTween.removeListener(GameEvents.VIDEO_REWARD, showMoney);
			LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
			SpriteUtil.enableUI (true);
		}
	}

	private void showMoney(LTEvent _event){
		// Both listeners are dropped so that a later showAd does not add duplicates.
		LeanTween.removeListener(GameEvents.VIDEO_REWARD, showMoney);
		LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
		animation.AnimationComplete += close;
		animation.show (GameModel.GetInstance ().heyzapManager.REWARD_CRYSTALS);
	}
}

/*
 * Starts a rewarded video for one of four flows and turns the ad network's answer into a LeanTween
 * event. show stores the flow's completion event and incomplete result in shared fields just
 * before the video plays. onAdState, registered in the constructor, reads those fields when the
 * answer arrives, so the answer is dispatched for whichever flow show was last called with.
 */
using Heyzap;
using UnityEngine;

/// <summary>
/// Rewarded videos: each flow's watched video raises its own event; one not watched to the end raises
/// VIDEO_REWARD_INCOMPLETE with that flow's result.
/// </summary>
public class HeyzapManager {

	public int REWARD_CRYSTALS = 25;
	private int rewardEvent;
	private GameModel.RESULT_VIDEOREWARD incompleteResult;

	public HeyzapManager(){
		HZIncentivizedAd.SetDisplayListener (onAdState);
	}

	public bool hasReward(){
		return HZIncentivizedAd.IsAvailable ();
	}

	public void showReward(){
		show (GameEvents.VIDEO_REWARD, GameModel.RESULT_VIDEOREWARD.REWARD_INCOMPLETE);
	}

	public void showShopReward(){
		show (GameEvents.VIDEO_REWARD_SHOP, GameModel.RESULT_VIDEOREWARD.SHOP_INCOMPLETE);
	}

	public void showContinueReward(){
		show (GameEvents.VIDEO_REWARD_CONTINUE, GameModel.RESULT_VIDEOREWARD.INCOMPLETE);
	}

	public void showPrizeReward(){
		show (GameEvents.VIDEO_REWARD_PRIZE, GameModel.RESULT_VIDEOREWARD.PRIZE_INCOMPLETE);
	}

	private void show(int _event, GameModel.RESULT_VIDEOREWARD _incomplete){
		rewardEvent = _event;
		incompleteResult = _incomplete;
		HZIncentivizedAd.Show ();
	}

	/// <summary>
	/// Any other state dispatches nothing; an incomplete result is sent as the int value of the
	/// stored enum.
	/// </summary>
	private void onAdState(string state, string tag){
		if (state == "incentivized_result_complete") {
			LeanTween.dispatchEvent (rewardEvent);
		} else if (state == "incentivized_result_incomplete") {
			LeanTween.dispatchEvent (GameEvents.VIDEO_REWARD_INCOMPLETE, (int)incompleteResult);
		}
	}

	public void SetNoAds(){
		PrefsManager.saveNoAds ();
		Debug.Log ("no ads");
	}
}

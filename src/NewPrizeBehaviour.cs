/*
 * Shows a prize panel only when the reward video manager has a reward ready, and only on the first
 * show call for this instance. show returns whether the panel appeared. The panel slides up from y
 * -5 and plays a random clip with a matching title.
 */
using System.Collections.Generic;
using FTRuntime;
using UnityEngine;
using UnityEngine.Analytics;

public class NewPrizeBehaviour : MonoBehaviour {

	public SwfClipController clip;
	public SwfClipAsset[] assets;
	public LocalizedLabel lblTitle;

	private bool isFirst = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void closeNewPrize(){
		gameObject.SetActive (false);
	}

	public bool show(){

		if (!GameModel.GetInstance ().heyzapManager.hasReward()) {
			return false;
		}
		if (isFirst) {
			SpriteUtil.setY (transform, -5);
			gameObject.SetActive (true);
			Analytics.CustomEvent("video_rewards", new Dictionary<string, object>
				{
					{ "new_prize", "show" },
				});
			LeanTween.moveLocalY (gameObject, 0f, 0.5f).setDelay(0.5f).setEase (LeanTweenType.easeOutSine);
	
			isFirst = false;
			// With three assets, rand is 0 to 2, and the title keys are prize1 to prize3.
			int rand = Random.Range (0, assets.Length);
			clip.clip.clip = assets [rand];
			lblTitle.setKey("prize"+(rand+1));
			return true;
		}
		return false;
	}
}

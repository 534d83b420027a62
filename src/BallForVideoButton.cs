/*
 * Tracks how many rewarded videos remain before each of three skins unlocks, and shows that count
 * on a label. Awake loads the remaining counts from PlayerPrefs, and init picks the skin and shows
 * its count. clickAd registers successAd and skipAd on LeanTween events before starting a shop
 * video. Each completed video lowers the skin's count by one and saves it; at zero the button
 * hides and notifies its parents. When no video is available, a message slides in and back out
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class BallForVideoButton : MonoBehaviour {

    public GameObject noAdsMessage;
    public TMPro.TextMeshPro count;
    private WorldBehaviour.BallStruct skin;
    /// <summary>
    /// Maps skin id to videos still needed; only ids 5, 11 and 18 have entries, so init or
    /// successAd with any other skin id throws KeyNotFoundException.
    /// </summary>
    private Dictionary<int, int> skinsReward;



	// Use this for initialization
	void Awake () {
        skinsReward = new Dictionary<int, int>();
        // The key is "card" plus the skin id, the same key successAd writes; the second argument
        // is the count used until a value has been saved.
        skinsReward.Add(5, PlayerPrefs.GetInt("card5", 1));
        skinsReward.Add(11, PlayerPrefs.GetInt("card11", 5));
        skinsReward.Add(18, PlayerPrefs.GetInt("card18", 10));
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void init(WorldBehaviour.BallStruct b)
    {
        skin = b;
        // Concatenating with string.Empty turns the int into label text.
        count.text = skinsReward[b.skin] + string.Empty;
    }

    private void clickAd()
    {
        if (GameModel.GetInstance().heyzapManager.hasReward())
        {
            SpriteUtil.disableUIForSec();
            // Both listeners are registered before the video so that whichever result arrives can
            // remove both; otherwise a later reward event would reach this button again.
            LeanTween.addListener(GameEvents.VIDEO_REWARD_SHOP, successAd);
            LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipAd);
            Analytics.CustomEvent("video_rewards", new Dictionary<string, object>
            {
                {"not_enough_coins", "click"},
            });
            GameModel.GetInstance().heyzapManager.showShopReward();
        }
        else
        {
            noAdsMessage.SetActive(true);
            // Slides the message to local y 0 in 0.25 s, waits 2 s, slides it to y -2 in 0.25 s,
            // then hides it.
            LeanTween.moveLocalY(noAdsMessage, 0f, 0.25f).setOnComplete(()=> {
                LeanTween.moveLocalY(noAdsMessage, -2, 0.25f).setDelay(2f).setOnComplete(()=> {
                    noAdsMessage.SetActive(false);
                });
             });
        }
    }

    private void skipAd(LTEvent _event)
    {
        // The incomplete event can carry other results, so only SHOP_INCOMPLETE removes the
        // listeners; any other result leaves them registered.
        if ((int)_event.data == (int)GameModel.RESULT_VIDEOREWARD.SHOP_INCOMPLETE)
        {
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_SHOP, successAd);
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipAd);
            SpriteUtil.enableUI(true);
        }
    }

    private void successAd(LTEvent _event)
    {
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_SHOP, successAd);
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipAd);
        // Example: skin 11 at its default of 5 drops to 4, and 4 is written to "card11".
        skinsReward[skin.skin]--;
        count.text = skinsReward[skin.skin] + string.Empty;
        PlayerPrefs.SetInt("card" + skin.skin, skinsReward[skin.skin]);
        PlayerPrefs.Save();
        SpriteUtil.enableUI(true);
        // At zero the skin is unlocked. The button hides and a parent handles "showTelbetorBall".
        if (skinsReward[skin.skin] == 0)
        {
            this.gameObject.SetActive(false);
            SendMessageUpwards("showTelbetorBall");
        }
    }
}

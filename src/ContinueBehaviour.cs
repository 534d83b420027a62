/*
 * Offers a rewarded video to continue after a loss, at most once per instance. show weighs the
 * score against the best score, ad availability and games played; it either displays the offer or
 * ends the game through GUIManager.loseGame. While the object is active, Update adds up time and
 * calls skipContinue once the total reaches 3 seconds. continueGame hides the offer and starts the
 * video; the reward event restores the player, while an incomplete result ends the game.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class ContinueBehaviour : MonoBehaviour {

    private float timer;
    private bool isFirst = true;
    private bool isClickContinue;
    private bool stopTimer;
    // Use this for initialization
    void Start () {
	
	}

    public GameObject btnContinue;
    public GameObject label;

    bool isPaused;

	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if (timer >= 3f && !stopTimer)
        {
            skipContinue();
        }
	}

    public void skipContinue()
    {
        
        GUIManager.Instance.loseGame();
    }

    private void handleContinueReward(LTEvent _e)
    {
       
        // Both listeners are removed together so that neither handles a later video's events.
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_CONTINUE, handleContinueReward);
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, handleSkipReward);
        WorldBehaviour.Instance.avatar.GetComponent<Avatar>().saveSkin = true;
        GUIManager.Instance.finishStartMenuAnimation();
        WorldBehaviour.Instance.player.resetParam();
    }

    private void handleSkipReward(LTEvent _e)
    {
        // Only the INCOMPLETE result ends the game here; other results leave both listeners in
        // place.
        if ((int)_e.data == (int)GameModel.RESULT_VIDEOREWARD.INCOMPLETE)
        {
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, handleSkipReward);
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_CONTINUE, handleContinueReward);
            skipContinue();
        }
    }

    public void continueGame()
    {
        isClickContinue = true;
        gameObject.SetActive(false);
        Analytics.CustomEvent("video_rewards", new Dictionary<string, object>
        {
            {"continue_game", "click"},
        });
        LeanTween.addListener(GameEvents.VIDEO_REWARD_CONTINUE, handleContinueReward);
        LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, handleSkipReward);
        GameModel.GetInstance().heyzapManager.showContinueReward();
    }

    public void show()
    {
        // Once the player has chosen to continue, the next loss ends the game at once.
        if (isClickContinue)
        {
            skipContinue();
            return;
        }
        var hasReward = GameModel.GetInstance().heyzapManager.hasReward();
        var score= GameModel.GetInstance().Score;
        var best = GameModel.GetInstance().bestScore;
        var r = false;
        
        // 80% of best or more always qualifies; from 60% it qualifies when Random.Range(0, 100)
        // gives 0–59, otherwise when it gives 0–24. Example: best 100, score 70 gets a 60% chance.
        if (score >= best * 0.8f)
        {
            r = true;
        }
        else if (score >= best * 0.6f)
        {
            if (Random.Range(0, 100) < 60)
            {
                r = true;
            }
        }
        else
        {
            if (Random.Range(0, 100) < 25)
            {
                r = true;
            }
        }

        var playingGames = PrefsManager.getPlayingGame();
        // isFirst allows a single offer, and requiring more than one played game means the first
        // game never gets one.
        if (isFirst && r && hasReward && playingGames > 1)
        {
            gameObject.SetActive(true);
            btnContinue.SetActive(true);
            Analytics.CustomEvent("video_rewards", new Dictionary<string, object>
            {
                {"continue_game", "show"},
            });
            isFirst = false;
            GUIManager.Instance.showBG(null);
        }
        else
        {
            skipContinue();
        }
    }
   

}

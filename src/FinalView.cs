/*
 * Runs the end-of-round screen. The bottom buttons and the start button are parked hidden, and
 * onCompleteShowMiddle brings them back with tweens once a middle step finishes. That step can be
 * the minigame star, the new ball popup or the prize flow. The prize flow disables the UI, listens
 * for the video reward result and shows the ad. It then opens the prize popup, or on an incomplete
 * result just restores the buttons. Many methods here are reached by name through BroadcastMessage
 * or SendMessageUpwards rather than direct calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class FinalView : MonoBehaviour
{

    public NewPrizeBehaviour newPrize;
    public GameObject prize_popup;
    public GameObject new_ball_popup;
    public Transform btnStart;
    public UnityEngine.UI.Image imageGIF;
    public GameObject shareLocker;
    public GameObject[] buttons;

    private int newBall;
    private GameModel gameModel;

    private void Awake()
    {
        gameModel = GameModel.GetInstance();

        // Removed in OnDestroy, so after restart reloads the scene no SHOW_NEW_BALL handler is
        // left pointing at the destroyed view.
        LeanTween.addListener(GameEvents.SHOW_NEW_BALL, onShowNewBall);
    }

    private void OnDestroy()
    {
        LeanTween.removeListener(GameEvents.SHOW_NEW_BALL, onShowNewBall);
    }

    private void onShowNewBall(LTEvent _e)
    {
        BroadcastMessage("showNewBallButton");
        hideBottomButtons();
    }

    private void Start()
    {
        GUIManager.Instance.showBG(null);
        hideBottomButtons();

    }

    /// <summary>
    /// Buttons go to y -5 and are deactivated, and the start button to zero scale. This is the pose
    /// the reveal tweens start from, so calling it first makes a second reveal replay cleanly.
    /// </summary>
    private void hideBottomButtons()
    {
        foreach (GameObject btn in buttons)
        {
            SpriteUtil.setY(btn.transform, -5);
            btn.SetActive(false);
        }
        SpriteUtil.setScaleXY(btnStart, 0f, 0f);
        btnStart.gameObject.SetActive(false);
    }

    private void showNewBall()
    {
        // Shifts this view to x 100 while the random ball popup is open; closeNewBallPopup moves
        // it back to 0.
        SpriteUtil.setX(transform, 100f);
        new_ball_popup.GetComponent<NewBallPopup>().ShowRandom();
    }

    private void closeNewBallPopup()
    {
        SpriteUtil.setX(transform, 0f);
        new_ball_popup.SetActive(false);
        BroadcastMessage("hideMiddleButton");
        onCompleteShowMiddle();
    }

    private void onCompleteMinigameShow()
    {
        BroadcastMessage("showMiddleButton");
    }

    private void finishShowButtons()
    {
        onCompleteShowMiddle();
    }

    /// <summary>
    /// The start button waits 1 s, scales from zero to one in 0.25 s and spins from -180 to 0 in
    /// 0.5 s. Its back button handling is enabled only when the spin completes. The bottom buttons
    /// rise from -5 to -1.79 after 0.5 s.
    /// </summary>
    private void onCompleteShowMiddle()
    {
        hideBottomButtons();
        btnStart.gameObject.SetActive(true);
        LeanTween.scale(btnStart.gameObject, Vector2.one, 0.25f).setDelay(1f).setOnStart(() =>
        {
            SoundManager.PlaySound(SoundManager.GameAudio.replay_priletaet);
        });

        LeanTween.rotateZ(btnStart.gameObject, 0, 0.5f).setDelay(1f).setFrom(-180).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
        {
            btnStart.GetComponent<AndroidBackButton>().disabled = false;
        });

        foreach (GameObject btn in buttons)
        {
            float btnY = -1.79f;
            float _delay = 0.5f;
            btn.SetActive(true);
            // setOnCompleteParam hands the tweened button to animateButton, so each button plays
            // its own clip when it lands.
            LeanTween.moveLocalY(btn, btnY, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack).setOnCompleteParam(btn).setOnComplete(animateButton);
        }

        SpriteUtil.enableUI(true);
    }

    private void animateButton(object obj)
    {
        GameObject go = (GameObject)obj;
        // Each bottom button needs a child named "clip" carrying a SwfClipController.
        Transform gfxButton = go.transform.Find("clip");
        gfxButton.GetComponent<FTRuntime.SwfClipController>().Play(false);
    }

    private void openPrize()
    {
        // A null event makes openPrize pass true to PrizePopup.show, while a real reward event
        // passes false.
        openPrize(null);
    }

    private void closePrize(LTEvent _event)
    {
        // Only the prize video's result ends the wait and restores the buttons; other flows' results
        // keep the listeners.
        if ((int)_event.data == (int)GameModel.RESULT_VIDEOREWARD.PRIZE_INCOMPLETE)
        {
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_PRIZE, openPrize);
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, closePrize);
            SpriteUtil.enableUI(true);
            onCompleteShowMiddle();
        }
    }

    /// <summary>
    /// Both listeners are dropped whichever result arrives, so a single ad result opens the prize
    /// once.
    /// </summary>
    private void openPrize(LTEvent _event)
    {
        SpriteUtil.enableUI(true);
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_PRIZE, openPrize);
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, closePrize);

        BroadcastMessage("hidePrizeButton");
        prize_popup.GetComponent<PrizePopup>().show(_event == null);
    }

    public void getNewPrize()
    {
        hideBottomButtons();
        BroadcastMessage("closeNewPrize");
        // The UI stays disabled until openPrize, or closePrize with PRIZE_INCOMPLETE, enables it
        // again.
        SpriteUtil.enableUI(false);

        Dictionary<string, object> eventValues = new Dictionary<string, object>();
        eventValues.Add("new_prize", "click");
        Analytics.CustomEvent("video_rewards", eventValues);

        // The listeners are added before the ad is requested, so a result dispatched during
        // showPrizeReward is still caught.
        LeanTween.addListener(GameEvents.VIDEO_REWARD_PRIZE, openPrize);
        LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, closePrize);
        gameModel.heyzapManager.showPrizeReward();
    }

    /// <summary>
    /// After adding the reward, a new character takes priority. Otherwise, if newPrize.show returns
    /// true the buttons return after 1 s; if it returns false they return at once.
    /// </summary>
    public void prizeClaimed()
    {
        PrizeManager.Instance.prize.addReward();
        if (gameModel.newCharAvailable())
        {
            BroadcastMessage("showNewBallButton");
        }
        else
        {
            Debug.Log("prize claimed");
            if (newPrize.show())
            {
                LeanTween.delayedCall(1f, onCompleteShowMiddle);
                Debug.Log("show new prize");
            }
            else
            {
                Debug.Log("show btn");
                onCompleteShowMiddle();
            }
        }
    }

    private void restart()
    {
        // Reloading the active scene discards this view's state. hide and MinigameProgress's star
        // click both arrive here.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void hide()
    {
        restart();
    }

    private void openShop()
    {
        ShopView.NEED_RESTART = true;
        GUIManager.Instance.openShop();
    }

    private void clickShare()
    {
        shareLocker.SetActive(true);
        SpriteUtil.enableUI(false);

        Dictionary<string, object> eventValues = new Dictionary<string, object>();
        eventValues.Add("click_share", 1f);
        Analytics.CustomEvent("final_menu", eventValues);
    }
}

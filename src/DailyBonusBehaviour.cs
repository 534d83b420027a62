/*
 * Shows the daily bonus screen and hands out today's reward. show passes today's index to every
 * tile through initBonus, then times the particles, arrows and collect button after
 * DailyBonusManager.DELAY. collectBonus either opens the new ball popup or plays a coin animation
 * for the reward. The coin animation's completion calls close, which hides the screen and
 * dispatches COLLECT_DAILY_BONUS.
 */
using UnityEngine;

public class DailyBonusBehaviour : MonoBehaviour
{

    public NewBallPopup newballPopup;
    public CoinAnimation coinAnim;
    public GameObject bonuses;
    public GameObject btnCollect;
    public GameObject sunAnim;
    public GameObject particles;
    public GameObject arrows;

    /// <summary>
    /// Set by show. collectBonus reads it to choose between the ball and coins, and to index
    /// REWARD.
    /// </summary>
    private int currentBonus;

    /// <summary>
    /// The arrows stay hidden until show turns them on, 1 s after DELAY.
    /// </summary>
    private void Awake() {
        arrows.SetActive(false);
    }

    private void Update()
    {
    }

    public void show(int i)
    {
        // The collect button's placed height is saved and the button is parked at -3.5, so the
        // later tween raises it back to where it was laid out.
        float _collectY = btnCollect.transform.localPosition.y;
        SpriteUtil.setY(btnCollect.transform, -3.5f);

        gameObject.SetActive(true);
        // Calls initBonus on every component of this object and its children that defines it,
        // passing today's index.
        BroadcastMessage("initBonus", i);
        currentBonus = i;

        LeanTween.delayedCall(DailyBonusManager.DELAY, () => {
            particles.SetActive(true);
        });

        LeanTween.delayedCall(DailyBonusManager.DELAY + 1f, () => {
            arrows.SetActive(true);
        });


        // The button rises at the same moment the arrows appear, both at DELAY + 1.
        LeanTween.moveLocalY(btnCollect, _collectY, 0.5f).setEase(LeanTweenType.easeOutBack)
            .setDelay(DailyBonusManager.DELAY + 1f);


        SoundManager.PlaySound(SoundManager.GameAudio.daily_bonus);
    }

    private void close()
    {
        coinAnim.AnimationComplete -= close;
        gameObject.SetActive(false);
        newballPopup.gameObject.SetActive(false);
        LeanTween.dispatchEvent(GameEvents.COLLECT_DAILY_BONUS);
    }

    private void collectBonus()
    {
        // On the ball path close is never hooked to the coin animation, so the screen and popup
        // stay up here.
        if (GameModel.GetInstance().dailyBonus.ballAvailable() && currentBonus == 5)
        {
            newballPopup.ShowDaily();
        }
        else
        {
            coinAnim.gameObject.SetActive(true);
            // Calls close when the animation finishes; close unhooks itself, so a later collect calls it once.
            coinAnim.AnimationComplete += close;
            coinAnim.show(DailyBonusManager.REWARD[currentBonus]);
        }
        // Both paths hide the tiles, the sun and the collect button so it cannot be pressed twice.
        bonuses.SetActive(false);
        sunAnim.SetActive(false);
        btnCollect.SetActive(false);
    }
}

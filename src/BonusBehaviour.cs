/*
 * Runs one day tile of the daily bonus screen. Start fills the day label and the reward amount
 * from DailyBonusManager.REWARD, indexed by dayNum. initBonus receives today's bonus index by name
 * from the screen's BroadcastMessage. It then picks the tile's sprites and tweens the tile in,
 * staggered after the other tiles.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BonusBehaviour : MonoBehaviour
{

    /// <summary>
    /// Zero-based day index. It indexes REWARD directly and is shown plus one, so dayNum 0 reads as
    /// day 1.
    /// </summary>
    public int dayNum;
    public GameObject sprOn;
    public GameObject sprOff;
    public GameObject sprCheck;
    public GameObject sprOver;
    public GameObject sprBall;
    public GameObject sprCoins;
    public TextMeshPro lblDay;
    public TextMeshPro lblAmount;
    private DailyBonusManager dailyBonus;

    private void Start()
    {
        dailyBonus = GameModel.GetInstance().dailyBonus;
        setFont(GameModel.GetInstance().locale.CurrentLocale);
        lblDay.text = GameModel.GetInstance().locale.textByKey("day") + " " + (dayNum + 1);
        lblAmount.text = string.Empty + DailyBonusManager.REWARD[dayNum];
    }

    /// <summary>
    /// The locales "japanese" and "chinese" get the hieroglyph font and every other locale gets the
    /// alphabet font; only the day label changes.
    /// </summary>
    private void setFont(string _loc)
    {
        if (_loc == "japanese" || _loc == "chinese")
        {
            lblDay.font = GUIManager.Instance.font_ierogliph;
        }
        else
        {
            lblDay.font = GUIManager.Instance.font_abc;
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// b is today's bonus index: tiles before it get the check and over marks, the tile equal to it
    /// pulses with white text, and later tiles get neither. With b = 2, tiles 0 and 1 are checked
    /// and tile 2 pulses.
    /// </summary>
    private void initBonus(int b)
    {
        sprOn.SetActive(b == dayNum);
        sprCheck.SetActive(b > dayNum);
        sprOver.SetActive(b > dayNum);
        if (b == dayNum)
        {
            LeanTween.alpha(sprOn, 0.5f, 0.5f).setSprite(sprOn.GetComponent<tk2dSprite>()).setLoopPingPong();

            lblDay.color = Color.white;
        }
        // Only the tile with dayNum 5 can show the ball, and only while ballAvailable holds; in
        // every other case the coins show.
        if (dayNum == 5 && GameModel.GetInstance().dailyBonus.ballAvailable())
        {
            sprCoins.SetActive(false);
            sprBall.SetActive(true);
        }
        else
        {
            sprCoins.SetActive(true);
            sprBall.SetActive(false);
        }

        // Starting from zero scale with a delay of dayNum * 0.2 plus DELAY pops the tiles in one
        // after another; tile 3 starts 0.6 s after DELAY.
        SpriteUtil.setScaleXY(transform, 0f, 0f);
        LeanTween.scale(gameObject, new Vector3(1.7f, 1.7f, 1f), 0.5f).
            setEase(LeanTweenType.easeOutBack).setDelay(dayNum * 0.2f + DailyBonusManager.DELAY);
    }
}

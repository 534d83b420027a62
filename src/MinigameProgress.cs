/*
 * Fills a star meter with the round's score toward a total of 200 and shows it as frames 0 to 100
 * of starAnim. show adds the score, and Update then steps the frames up over about 30 updates.
 * When the meter is full, a pulsing star button appears; clicking it resets the total, sets
 * isMinigame and restarts the scene through the parent. When the fill ends, the parent is told via
 * onCompleteMinigameShow whether the star took over.
 */
using UnityEngine;

public class MinigameProgress : MonoBehaviour
{

    private GameModel game;
    public GameObject btnStart;
    public FTRuntime.SwfClip starAnim;
    public FTRuntime.SwfClipController shineAnim;

    /// <summary>
    /// Target frame, the fill as a percentage of 200.
    /// </summary>
    private int scale;
    private string state;
    private const string PROGRESS_UP = "show";
    private const string PROGRESS_CLEAR = "clear";
    /// <summary>
    /// Frames added per Update. It is sized so that the gap closes in about 30 steps.
    /// </summary>
    private int scaleStep;
    
    private void Awake()
    {
        game = GameModel.GetInstance();
    }

    public void show()
    {
        // Once the total reaches 200, further scores are not added and show starts no animation.
        if (game.scoreForMinigame < 200f)
        {
            game.scoreForMinigame += game.Score;
            // A total of 150 gives 0.75 and frame 75; a total of 260 clamps to frame 100.
            scale = Mathf.RoundToInt(Mathf.Clamp(game.scoreForMinigame / 200f, 0f, 1f) * 100);
            state = PROGRESS_UP;
            // From frame 40 to 75 the step is ceil(35 / 30) = 2. When the frame already equals the
            // target, the step is 0 and Update finishes at once.
            scaleStep = Mathf.CeilToInt((float)(scale - starAnim.currentFrame) / 30);

            // The fill sound plays only on the call that first reaches 200, since later calls skip
            // this block.
            if (game.scoreForMinigame >= 200f)
            {
                SoundManager.PlaySound(SoundManager.GameAudio.zapolnenie_zvezdy);
            }
        }
    }

    private void clickStar()
    {
        game.scoreForMinigame = 0;
        game.isMinigame = true;
        SendMessageUpwards("restart");
    }

    /// <summary>
    /// A full meter sends false to the parent through pulseButton; otherwise true is sent here.
    /// </summary>
    private void showButtons()
    {
        if (game.scoreForMinigame >= 200f)
        {
            pulseButton();
        }
        else
        {
            SendMessageUpwards("onCompleteMinigameShow", true);
        }
    }

    private void pulseButton()
    {
        btnStart.SetActive(true);
        Transform starSprite = btnStart.transform.Find("Sprite0");
        // The star sprite child "Sprite0" grows from zero after 0.5 s, and the pulse is enabled
        // only once that growth completes.
        SpriteUtil.setScaleXY(starSprite, 0f, 0f);
        LeanTween.scale(starSprite.gameObject, Vector3.one, 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
        {
            GetComponent<PulseAnimation>().enabled = true;
        });
        SendMessageUpwards("onCompleteMinigameShow", false);

        playShine();
    }

    private void playShine()
    {
        shineAnim.Play(true);
        // Plays again every second for as long as the object lives: the call is bound to it.
        LeanTween.delayedCall(gameObject, 1f, playShine);
    }

    private void setProgress(int l)
    {
        starAnim.currentFrame = l;
    }

    /// <summary>
    /// Restores the saved fill without animation at scene start, and shows the button straight away
    /// if the meter is already full.
    /// </summary>
    private void Start()
    {
        int percent = Mathf.RoundToInt(Mathf.Clamp(game.scoreForMinigame / 200f, 0f, 1f) * 100f);
        setProgress(percent);
        if (percent >= 100f)
        {
            pulseButton();
        }
    }

    private void Update()
    {
        if (state == PROGRESS_UP)
        {
            // A zero step means there is nothing to animate, so the fill ends and the buttons
            // show.
            if (scaleStep == 0)
            {
                state = string.Empty;
                showButtons();
            }

            if (starAnim.currentFrame < scale)
            {
                setProgress(starAnim.currentFrame + scaleStep);
                // Snaps to the target once within one frame, so the last step cannot overshoot.
                // From 72 with step 2 the frame becomes 74; since 75 >= 75, it is set to 75.
                if (starAnim.currentFrame + 1 >= scale)
                {
                    setProgress(scale);
                    state = string.Empty;
                    showButtons();
                }
            }
        }
    }
}

/*
 * Shows the end-of-round score counting up from zero to GameModel.Score in about SCORE_STEP
 * frames, beside labels for the best score and coins. Start fills the labels and calls showScore,
 * which sets the step and turns counting on. Update then adds the step each frame until the score
 * is reached. If the round set a new best, the crown then appears and plays, and the score is
 * reported.
 */
using UnityEngine;

public class BestScoreBehaviour : MonoBehaviour {
	public const float SCORE_STEP = 30f;

	public GameObject crown;
    public GameObject lblCoins;
    public GameObject lblBest;
    public TMPro.TextMeshPro lblCoinsText;
    public TMPro.TextMeshPro lblBestText;
    public TMPro.TextMeshPro lblScore;
    public MinigameProgress progress;
    
    private GameModel game;
    private tk2dSprite circle;
    private bool startCounting;
    private int currentScore;
	private int scoreStep;
	private float circleStep;
	private int maxScore;
	private float circlePercent;

    private void Awake()
    {
        game = GameModel.GetInstance();
        circle = GetComponent<tk2dSprite>();
    }

    // Use this for initialization
    void Start () {
		crown.SetActive (false);
        lblScore.text = string.Empty;
        lblBestText.text = game.bestScore + string.Empty;
        lblCoinsText.text = game.Coins + string.Empty;
        showScore();
    }

    private void onCompleteMinigameShow(bool showScoreLabel)
    {
        if (!showScoreLabel)
        {
            LeanTween.scale(lblScore.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack);
        }
        // Ignoring time scale keeps these slides running even when Time.timeScale is 0.
        LeanTween.moveLocalX(lblBest, -0.9f, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalX(lblCoins, 0.9f, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack);

    }

    void showScore()
    {

        lblScore.text = currentScore + string.Empty;
        if (GameModel.GetInstance().Score >= 0)
        {
            startCounting = true;
            maxScore = GameModel.GetInstance().Score;
            // Example: score 100 gives ceil(100 / 30) = 4, so the label reaches 100 after 25
            // frames; a score of 0 gives step 0 and counting stops on the first frame.
            scoreStep = Mathf.CeilToInt(maxScore / SCORE_STEP);
            
            progress.show();
        }
    }
	
	// Update is called once per frame
	void Update () {
		if (startCounting) {
				currentScore += scoreStep;
				if (currentScore >= maxScore) {
	               // Clamping keeps the last step from overshooting the real score.
	               currentScore = maxScore;
					startCounting = false;
					if (GameModel.GetInstance().newBest) {
                        GameService.reportScoreAchieve();
						crown.SetActive (true);
						crown.GetComponent<tk2dSpriteAnimator>().Play();
						GUIManager.Instance.reportScore ();
					}
				}
				lblScore.text = currentScore + string.Empty;
		}
	}
}

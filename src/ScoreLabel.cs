/*
 * Shows the score. changeScore is subscribed to GameModel.ScoreBinding in Awake and removed in
 * OnDestroy. Each change writes the number and pops the label from 1.3 back to 1. show slides the
 * label down from above the screen's top edge, but only once the tutorial has been seen.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour
{

    public TMPro.TextMeshPro text;
    private GameModel gameModel;

    private void Awake()
    {
        gameModel = GameModel.GetInstance();
        gameModel.ScoreBinding += new GameModel.ScoreBindingDelegate(changeScore);
    }

    private void changeScore(int v)
    {
        text.text = v + string.Empty;
        // The scale is set to 1.3 at once and tweened to 1 over 0.15 s, so rapid changes restart
        // the pop.
        transform.localScale = new Vector3(1.3f, 1.3f, 1);
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.15f);
    }

    private void Update()
    {
    }

    private void OnDestroy()
    {
        // A new delegate wrapping the same method on the same target compares equal, so this
        // removes the handler added in Awake.
        GameModel.GetInstance().ScoreBinding -= new GameModel.ScoreBindingDelegate(changeScore);
    }

    private void showFinal()
    {
        gameObject.SetActive(false);
    }

    public void show()
    {
        if (PrefsManager.tutorialShowed())
        {
            Vector3 screenTopLeft = ScreenManager.getScreenTopLeft();
            gameObject.SetActive(true);

            // The label starts 2 units above the top and eases down to 0.75 below it on iPhone X,
            // or 0.5 below it otherwise.
            SpriteUtil.setY(transform, screenTopLeft.y + 2f);
            
            float off = ScreenManager.IsIphoneX ? 0.75f : 0.5f;

            LeanTween.moveLocalY(gameObject, screenTopLeft.y	 - off, 0.5f).setEase(LeanTweenType.easeOutBack);
        }
    }
}

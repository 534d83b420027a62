/*
 * Shows a screenshot preview and starts sharing. readyShowPreview arms the preview. showPreview
 * then captures the screen into a sprite, pops it to quarter scale and lets hidePreview shrink it
 * into the button, which starts pulsing. clickShare shows a full preview, stops the pulse and asks
 * GUIManager to share after 0.8 s.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{

    public GameObject screen;
    /// <summary>
    /// Set only by readyShowPreview. It gates showPreview and makes clickShare reuse the stored
    /// capture Texture instead of capturing again.
    /// </summary>
    private bool showScreen = false;
    public GameObject preview;
    public SpriteRenderer previewSprite;


    private void Start()
    {
    }


    private void Update()
    {
    }

    public void readyShowPreview()
    {
        showScreen = true;
    }

    public void showPreview()
    {
        if (showScreen)
        {
            screen.SetActive(true);
            SpriteRenderer spr = screen.GetComponent<SpriteRenderer>();
            Texture2D sprite = GUIManager.Instance.GetComponent<ScreenCapture>().showScreen();
            // The pivot is the bottom-left corner here, while the full preview in clickShare uses
            // the centre.
            spr.sprite = Sprite.Create(sprite, new Rect(0, 0, sprite.width, sprite.height), Vector2.zero);
            SpriteUtil.setScaleXY(screen.transform, 0f, 0f);
            LeanTween.scale(screen, new Vector3(0.25f, 0.25f, 1), 0.5f).setOnComplete(hidePreview).setEase(LeanTweenType.easeOutBack);
        }
    }

    private void hidePreview()
    {
        SoundManager.PlaySound(SoundManager.GameAudio.share_priletaet);
        // The pulse starts when the shrink completes. The x and y moves use different eases, so
        // the screenshot follows a curve.
        LeanTween.scale(screen, Vector3.zero, 0.5f).setOnComplete(pulse);
        LeanTween.moveLocalX(screen, -0.2f, 0.5f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(screen, 0f, 0.5f).setEase(LeanTweenType.easeInQuad);
    }

    private void pulse()
    {
        GetComponent<PulseAnimation>().enabled = true;
    }

    private void clickShare()
    {
        TelbetorPromo.RemoveTelbetorSquare();

        preview.SetActive(true);
        Texture2D sprite = null;
        // After readyShowPreview, the stored Texture is used; otherwise showScreen captures a new
        // one now.
        if (showScreen == true)
        {
            sprite = GUIManager.Instance.GetComponent<ScreenCapture>().Texture;
        }
        else
        {
            sprite = GUIManager.Instance.GetComponent<ScreenCapture>().showScreen();
        }
        previewSprite.sprite = Sprite.Create(sprite, new Rect(0, 0, sprite.width, sprite.height), new Vector2(0.5f, 0.5f));
        GetComponent<PulseAnimation>().stop();

        // Sharing starts 0.8 s after the preview appears.
        LeanTween.delayedCall(0.8f, () => {
            GUIManager.Instance.shareScreen();
        });
    }

    private void closeSharingPreview()
    {
        preview.SetActive(false);
    }
}

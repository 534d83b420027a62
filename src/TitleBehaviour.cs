using System;
using UnityEngine;

public class TitleBehaviour : MonoBehaviour
{
    public tk2dUISpriteAnimator[] letters;

    private void Start()
    {
        showTitle();
    }

    public void showTitle()
    {
        // Only the last letter's completion triggers the first random rotation, so one finished
        // intro animation sets off the chain; each rotated letter's completion then sets off the next.
        // Unhooked first: both Start and the start menu show the title.
        letters[letters.Length - 1].AnimationCompleted -= randomRotation;
        letters[letters.Length - 1].AnimationCompleted += randomRotation;
        for (int i = 0, imax = letters.Length; i < imax; i++)
        {
            tk2dUISpriteAnimator _anim = letters[i];
            tk2dBaseSprite _spr = _anim.Sprite;
            _spr.color = new Color(1, 1, 1, 0);
            // Ignores time scale, so letters fade in even while the game is paused.
            LeanTween.alpha(_spr.gameObject, 1, 0.5f).setDelay(0.2f).setIgnoreTimeScale(true).setSprite(_spr.gameObject.GetComponent<tk2dSprite>()).setOnComplete(() => {
                _anim.Play();
            });
        }
    }

    private void randomRotation(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        tk2dUISpriteAnimator anim = letters[UnityEngine.Random.Range(0, letters.Length)];
        anim.AnimationCompleted -= randomRotation;
        anim.AnimationCompleted += randomRotation;
        // Plays the clip named after the letter's default clip with "full" appended; that clip
        // must exist.
        anim.Play(anim.DefaultClip.name + "full");
    }

    private void Update()
    {
    }

    public void hide()
    {
        for (int i = 0, imax = letters.Length; i < imax; i++)
        {
            GameObject obj = letters[i].gameObject;
            LeanTween.alpha(obj, 0, 0.5f).setIgnoreTimeScale(true).setSprite(obj.GetComponent<tk2dSprite>());
        }
    }
}

// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites, sprite animators, text meshes and buttons.
using System;
using System.Linq;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public string spriteName;
    /// <summary>
    /// This stub only stores the name, while tk2d looks the name up in the sprite collection and
    /// changes the sprite that is drawn.
    /// </summary>
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationClip
{
    public string name;
    public int frames = 1;
    public float fps = 12f;
    public bool loop;
}

// Plays one clip at a time; a clip that does not loop raises AnimationCompleted when its last frame has shown.
public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public tk2dSpriteAnimationClip CurrentClip;
    public bool Playing;
    private float clipTime;

    public tk2dSpriteAnimationClip DefaultClip { get { return clips.FirstOrDefault(); } }
    public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

    public void Play() { Play(DefaultClip); }

    public void Play(string clipName)
    {
        tk2dSpriteAnimationClip clip = clips.FirstOrDefault(c => c.name == clipName);
        if (clip == null) { Debug.LogError("Unable to find clip named '" + clipName + "' in library"); return; }
        Play(clip);
    }

    private void Play(tk2dSpriteAnimationClip clip)
    {
        CurrentClip = clip;
        Playing = clip != null;
        clipTime = 0;
    }

    /// <summary>
    /// This stub only counts the clip's time and never sets a frame on the sprite, unlike tk2d,
    /// whose animator shows each frame in turn.
    /// </summary>
    private void Update()
    {
        if (!Playing) { return; }
        clipTime += Time.deltaTime;
        if (!CurrentClip.loop && clipTime >= CurrentClip.frames / CurrentClip.fps)
        {
            Playing = false;
            AnimationCompleted?.Invoke(this, CurrentClip);
        }
    }
}

public class tk2dUISpriteAnimator : tk2dSpriteAnimator { }

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public GameObject targetObject;
    public string messageName = string.Empty;
    public event ButtonHandlerDelegate ButtonPressedEvent;

    // The host's tap: ignored while the button is off, hidden, scaled to nothing, or its collider is off.
    public bool Tap()
    {
        Collider hit = GetComponent<Collider>();
        Vector3 size = transform.lossyScale;
        if (!enabled || !gameObject.activeInHierarchy || size.x == 0 || size.y == 0 || (hit != null && !hit.enabled)) { return false; }
        ButtonPressedEvent?.Invoke(this);
        if (targetObject != null && messageName != string.Empty) { targetObject.SendMessage(messageName); }
        return true;
    }
}

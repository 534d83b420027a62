// Stand-in for the Flash animation player plug-in (FTRuntime): clip assets, a clip's current frame and its controller.
using System;
using UnityEngine;

namespace FTRuntime
{
    /// <summary>
    /// SwfClip holds a frame clamped to its asset's frame count, and SwfClipController steps it by
    /// elapsed time, stopping and raising its event on the last frame.
    /// </summary>
    public class SwfClipAsset : UnityEngine.Object
    {
        public int frameCount = 1;
        public float frameRate = 24f;
    }

    public class SwfClip : MonoBehaviour
    {
        public SwfClipAsset clip;
        private int frame;
        public int frameCount { get { return clip != null ? clip.frameCount : 0; } }
        public int currentFrame
        {
            get { return frame; }
            set { frame = Mathf.Clamp(value, 0, Math.Max(0, frameCount - 1)); }
        }
    }

    // Advances the clip at its frame rate; reaching the last frame stops it and raises OnStopPlayingEvent.
    public class SwfClipController : MonoBehaviour
    {
        public event Action<SwfClipController> OnStopPlayingEvent;
        public bool isPlaying;
        private float frameTime;

        public SwfClip clip { get { return GetComponent<SwfClip>(); } }

        public void Play(bool rewind)
        {
            if (rewind) { clip.currentFrame = 0; }
            isPlaying = true;
        }

        public void GotoAndPlay(int f) { clip.currentFrame = f; isPlaying = true; }
        public void GotoAndStop(int f) { clip.currentFrame = f; isPlaying = false; }

        private void Update()
        {
            if (!isPlaying || clip.clip == null) { return; }
            frameTime += Time.deltaTime;
            while (isPlaying && frameTime >= 1f / clip.clip.frameRate)
            {
                frameTime -= 1f / clip.clip.frameRate;
                if (clip.currentFrame >= clip.frameCount - 1)
                {
                    isPlaying = false;
                    OnStopPlayingEvent?.Invoke(this);
                }
                else { clip.currentFrame++; }
            }
        }
    }
}

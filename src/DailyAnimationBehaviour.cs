using UnityEngine;
using FTRuntime;

public class DailyAnimationBehaviour : MonoBehaviour {

    SwfClipController control;
	// Use this for initialization
	void Start () {
        control = GetComponent<SwfClipController>();
        control.OnStopPlayingEvent += onStop;
	}

    void onStop(SwfClipController _s)
    {
        // When the clip stops, playback restarts from frame 160, which loops only the tail of the
        // clip.
        control.GotoAndPlay(160);
    }

    // Update is called once per frame
    void Update () {
	
	}
}

using UnityEngine;

public class HUDFpsIgnoreTimeScale : MonoBehaviour
{
    public float updateInterval = 0.5F;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

	private int lowFpscount = 0;

    void Start()
    {
        // Without the text mesh the script disables itself, so Update never runs.
        if (!GetComponent<tk2dTextMesh>())
        {
            Debug.Log("UtilityFramesPerSecond needs a tk2dTextMesh component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.unscaledDeltaTime;
        // Unscaled time, so pausing or slow motion does not change the reading: 0.02 s frames give
        // 50 FPS.
        accum += 1f / Time.unscaledDeltaTime;
        ++frames;
        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            GetComponent<tk2dTextMesh>().text = format;
            // Any overshoot below zero is dropped when the interval restarts.
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}

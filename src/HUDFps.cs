using UnityEngine;

public class HUDFps : MonoBehaviour
{
    public float updateInterval = 0.5F;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    void Start()
    {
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
        timeleft -= Time.deltaTime;
        // Averages the per-frame rates scaled by time scale: 0.02 s frames read 50 FPS at scale 1,
        // 25 at scale 0.5 and 0 when paused.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            GetComponent<tk2dTextMesh>().text = format;
            // Restarts the full interval; any overshoot past zero is not carried over.
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}

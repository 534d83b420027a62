/*
 * Toggles vibration between "ON" and "OFF", starting from PrefsManager.getVibro. Each setState
 * swaps the sprite and saves 1 or 0.
 */
using UnityEngine;

public class VibroButton : MonoBehaviour
{

    private string state;

    private void Start()
    {
        setState(PrefsManager.getVibro() == 1 ? "ON" : "OFF");
    }

    public void setState(string _state)
    {
        state = _state;
        if (state == "ON")
        {
            SpriteUtil.updateImage(transform, "VIBRO0001");
        }
        else if (state == "OFF")
        {
            SpriteUtil.updateImage(transform, "VIBRO0002");
        }

        // Saving runs on every setState, including from Start, so loading also rewrites the stored
        // value.
        PrefsManager.saveVibro(state == "ON" ? 1 : 0);
    }

    private void changeState()
    {
        setState(state == "OFF" ? "ON" : "OFF");
        if (state == "ON")
        {
            // The device vibrates only when the setting turns on.
            Handheld.Vibrate();
        }
    }
}

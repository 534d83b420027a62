/*
 * Toggles the sound between "ON" and "OFF". The starting state comes from PrefsManager.getSound.
 * Each setState swaps the sprite frame and passes 1 or 0 to SoundManager.setMuteSound.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{

    public bool isSound;
    public bool isMusic;
    private string state;

    private void Start()
    {
        // Only a stored 1 counts as on; any other value starts off.
        setState(PrefsManager.getSound() == 1 ? "ON" : "OFF");
    }

    public void setState(string _state)
    {
        state = _state;
        if (state == "ON")
        {
            SpriteUtil.updateImage(transform, "sounds0001");
        }
        else if (state == "OFF")
        {
            SpriteUtil.updateImage(transform, "sounds0002");
        }

        // Any state other than "ON" passes 0, including a string that matched neither sprite
        // branch.
        SoundManager.setMuteSound(state == "ON" ? 1 : 0);
    }

    private void changeSound()
    {
        setState(state == "OFF" ? "ON" : "OFF");
    }
}

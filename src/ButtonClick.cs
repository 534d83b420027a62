/*
 * Plays the assigned sound each time the tk2dButton on the same object is pressed, by subscribing
 * click to its ButtonPressedEvent in Start.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

    public AudioClip sound;

    // Use this for initialization
    void Start () {
        gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += click;
    }

    private void click(tk2dButton _button){
        SoundManager.PlaySound(sound);
    }

    private void Destroy() {
        gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= click;
    }
}

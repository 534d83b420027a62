/*
 * Clicking hides this button and asks GUIManager to show the video ad popup.
 */
using UnityEngine;

public class NextBallButton : MonoBehaviour
{

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void click()
    {
        gameObject.SetActive(false);
        GUIManager.Instance.showVideoAdPopup();
    }
}

/*
 * Holds the coin label and arrow for the video ad button; it has no behaviour of its own.
 */
using UnityEngine;

public class VideoAdButton : MonoBehaviour
{
    public GameObject lblCoins;
    public GameObject arrow;

    private void Start()
    {
    }

    private void Update()
    {
    }
}

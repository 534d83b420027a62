/*
 * Registers this camera with ScreenManager. For screens narrower than half their height, it also
 * sets orthographic size 4 and sets ScreenManager.IsIphoneX.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    void Awake()
    {
        ScreenManager.MainCamera = GetComponent<Camera>();
        float deviceWidth = 1f * Screen.width / Screen.height;
        if (deviceWidth < 0.5f)
        {
            GetComponent<Camera>().orthographicSize = 4f;
            ScreenManager.IsIphoneX = true;
        }
    }
   
    // Update is called once per frame
    void Update () {
	
	}
}

/*
 * Handles a UI button by name. "ViewApp" asks the AppstoreHandler singleton to open the store page
 * for the Android id, except in the Editor, where it only logs a message.
 */
using UnityEngine;

public class AppstoreTestScene : MonoBehaviour
{
	// Use these strings as your apps appstore ids
	public string m_appID_IOS = "000000000";
	public string m_appID_Android = "com.example.app";

    public void OnButtonClick(string buttonName)
    {
        if (buttonName == "ViewApp")
        {
			if (!Application.isEditor)
			{
				Singleton<AppstoreHandler>.Instance.openAppInStore(m_appID_Android);
			}
			else
			{
				Debug.Log("AppstoreTestScene:: Cannot view app in Editor.");
			}

        }
    }
}

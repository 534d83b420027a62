// Stand-in for the app-store page plug-in: a plain singleton and a handler that opens the store page's address.
using UnityEngine;

public class Singleton<T> where T : new()
{
    private static T instance;
    public static T Instance { get { return instance == null ? instance = new T() : instance; } }
}

public class AppstoreHandler
{
    public void openAppInStore(string appId) { Application.OpenURL("market://details?id=" + appId); }
}

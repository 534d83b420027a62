// Stand-in for the device's share sheet: prints what is shared and closes on the next frame.
using System;
using UnityEngine;

public static class ShareSheet
{
    public static void Share(Texture2D image, Action closed)
    {
        Host.Print("[share] screen " + image.width + "x" + image.height);
        Host.Later(closed);
    }
}

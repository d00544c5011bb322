/*
 * Vibrates the device: it asks the current Unity activity for Android's vibrator system service
 * and calls vibrate with the duration in milliseconds.
 */
using UnityEngine;

/// <summary>
/// Vibrates the device through Android's vibrator service.
/// </summary>
public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject vibrator = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
        vibrator.Call("vibrate", milliseconds);
    }
}

using UnityEngine;

/// <summary>
/// Receives the Java plugin's interstitial ad callbacks, as AdListener does for banners.
/// </summary>
public class InterstitialAdListener : AndroidJavaProxy {
    public InterstitialAdListener () : base ("ir.adad.client.InterstitialAdListener") { }
}

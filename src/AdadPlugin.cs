using UnityEngine;


/// <summary>
/// Bridges Unity to the Adad Android plugin through JNI. The fields are static, so one
/// initialisation is shared by every instance and every scene.
/// </summary>
public class AdadPlugin:MonoBehaviour{

  public static AndroidJavaObject activity;
  public static AndroidJavaClass pluginClass;
  public static AndroidJavaObject adadUnityObject = null;
  public static bool adadInitialized=false;
    void Awake(){
        Debug.Log("awake");
    }
     void Start(){
        Debug.Log("start");
        Initinalize();
        // Initialisation must come first, because CreateBannerAds calls into adadUnityObject,
        // which only Initinalize sets.
        CreateBannerAds(new AdListener());
    }
	public void Initinalize(){
      // Once the plugin object exists, repeated calls do nothing.
      if(!adadInitialized){
       AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
       activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        pluginClass = new AndroidJavaClass ("ir.adad.client.AdadUnityPlugin");
        if (pluginClass != null) {
          adadUnityObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
          adadUnityObject.Call("initializeAdad",activity);
            adadInitialized = true;
        }}}
        //Initializing banner Ads
        public void CreateBannerAds(AdListener listener ){
        adadUnityObject.Call("createBannerAds",activity,"center","top",listener);
    }
        //Disable banner Ads
        public void DisableBannerAds(){
        Initinalize();
        adadUnityObject.Call("disableBannerAds");
    }
        //Enable banner Ads
        public void EnableBannerAds(){
        adadUnityObject.Call("enableBannerAds");
    }
    public void PrepareInterstitial(){
      adadUnityObject.Call("prepareInterstitial",new InterstitialAdListener());
    }
     public void ShowInterstitial(){
      adadUnityObject.Call("showInterstitial",activity);
    }
}

/// <summary>
/// Receives callbacks from the Java plugin. AndroidJavaProxy matches these methods to the Java
/// interface by name, so renaming one stops its callback.
/// </summary>
public class AdListener : AndroidJavaProxy {
    public AdListener () : base ("ir.adad.client.AdListener") { }

    //Called when an ad is recevied
    void onAdLoaded () {
        Debug.Log ("Banner ad loaded");
    }

    //Called when an ad fails to receive 
    //You can use this method to handle no fill
    void onAdFailedToLoad () {
        Debug.Log ("Banner ad failed to load");
    }

    //a message is recieved that has to be shown to users 	
    void onMessageReceive (string message) {
			Debug.Log ("Message recived: " + message);
    }

    //User clicked on "remove ads" 
    void onRemoveAdsRequested () {
        Debug.Log ("Banner Ad, remove ads requested");
    }
}

/*
 * Runs Google Mobile Ads banner, interstitial and rewarded video ads, and keeps its object alive
 * across scene loads. Start initializes the SDK, subscribes the rewarded-video handlers once and
 * preloads all three ad kinds; nothing appears until show_banner, show_intersite or
 * show_revarded_video is called. When an interstitial closes or leaves the app, the handlers set
 * Time.timeScale back to 1, destroy the banner and load scene 1. A granted reward calls
 * mm.ressurect and plays a sound. Rewarded videos are requested again after each close or failure,
 * so another one starts loading.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// The callbacks reach the game through this reference: its adsManager, Ressurect_panel,
    /// ressurect and sm members.
    /// </summary>
    public Main_Manager mm;

    private BannerView bannerView;
    /// <summary>
    /// Each request_intersite call replaces this with a new instance and attaches the interstitial
    /// handlers to that new instance.
    /// </summary>
    public InterstitialAd interstitial;
    /// <summary>
    /// Holds the shared RewardBasedVideoAd.Instance singleton, so the handlers are attached once in
    /// Start and not on every reload.
    /// </summary>
    public RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Built by RequestBanner and used by show_banner, which loads the banner with it.
    /// </summary>
    private AdRequest banrequest;
    public GameObject self;

    /// <summary>
    /// Detaches every handler so the ad objects stop calling into this component after it is
    /// destroyed; the rewarded singleton outlives it.
    /// </summary>
    void OnDestroy()
    {
        interstitial.OnAdLoaded -= HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening -= HandleInterstitialOpened;
        interstitial.OnAdClosed -= HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication -= HandleInterstitialLeftApplication;

        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the ads object alive when the interstitial handlers call
        // SceneManager.LoadScene(1).
        DontDestroyOnLoad(self);

        string appId = "YOUR_ADMOB_APP_ID_1";

        MobileAds.Initialize(appId);

        string device_id = "YOUR_ADMOB_APP_ID_2";
        MobileAds.Initialize(device_id);

        // Subscribing here instead of in RequestRewardBasedVideo means the reloads after a close
        // or a failure do not add duplicate handlers.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;


        // These calls only start loading the ads; showing them is left to the show_* methods.
        RequestBanner();
        request_intersite();
        RequestRewardBasedVideo();
    }

    public void removeBanner()
    {
        bannerView.Destroy();
    }

    public void removeIntersite()
    {
        interstitial.Destroy();
    }

    /// <summary>
    /// Destroys any previous interstitial before creating the next one. The handlers are attached
    /// before LoadAd, so a quick load or failure event is still caught.
    /// </summary>
    public void request_intersite()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;


        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Because the rewarded object is a shared singleton, the ad unit id is passed with each load
    /// instead of when it is created.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    /// <summary>
    /// Creates a smart-size banner anchored to the bottom and builds its request, but does not load
    /// it; show_banner does that.
    /// </summary>
    public void RequestBanner()
    {
        string adUnitId = ("YOUR_BANNER_AD_UNIT_ID");

        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        banrequest = new AdRequest.Builder().Build();
    }

    /// <summary>
    /// Shows only a loaded interstitial. Otherwise the call does nothing and no new request is
    /// made.
    /// </summary>
    public void show_intersite()
    {
        if (interstitial.IsLoaded())
        {
            Debug.Log("Show some ads");
            interstitial.Show();
        }
    }

    public void show_banner()
    {
        // Loading the banner view both fetches the ad and puts it on screen.
        bannerView.LoadAd(banrequest);
    }

    public void show_revarded_video()
    {
        // If no video is loaded yet, the call does nothing.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
        
    }

    /// <summary>
    /// On failure, sets Time.timeScale back to 1 and destroys the banner, but does not load a scene
    /// as the close handler does.
    /// </summary>
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Time.timeScale = 1;
        mm.adsManager.removeBanner();
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    /// <summary>
    /// Sets Time.timeScale back to 1, destroys the banner and loads the scene at build index 1.
    /// </summary>
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Time.timeScale = 1;
        mm.adsManager.removeBanner();
        SceneManager.LoadScene(1);
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    /// <summary>
    /// Leaving the app through an ad click is handled the same way as closing the ad.
    /// </summary>
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        Time.timeScale = 1;
        mm.adsManager.removeBanner();
        SceneManager.LoadScene(1);
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Requests again right away, on every failure.
        RequestRewardBasedVideo();
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// Hides the resurrect panel and starts loading the next video, so IsLoaded can become true
    /// again for a later show.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        mm.Ressurect_panel.SetActive(false);
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// The reward's type and amount are only logged. The actual effect is the call to mm.ressurect,
    /// followed by the resurrect sound.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        mm.ressurect();
        mm.sm.play_resurrect();
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                           + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
    // Update is called once per frame
    void Update()
    {

    }
}

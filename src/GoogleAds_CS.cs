/*
 * Keeps one interstitial ad alive across scenes. Awake claims the static instance and destroys
 * later duplicates, Start builds the ad once, and ShowInterstitial displays it only when the SDK
 * reports it loaded. The handlers attached in InitInterstitial track load state, post advert_on
 * and advert_off through WwiseController_CS, and load a fresh ad after each close so the next
 * ShowInterstitial call has one ready.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAds_CS : MonoBehaviour
{
    /// <summary>
    /// Set at the end of InitInterstitial so that Start never creates and subscribes a second
    /// interstitial.
    /// </summary>
    private bool interstitialInit = false;
    /// <summary>
    /// Written by the load, fail and close handlers; ShowInterstitial asks interstitial.IsLoaded()
    /// instead of reading this flag.
    /// </summary>
    private bool interstitialLoaded = false;
    private InterstitialAd interstitial;
    private AdRequest request;
    public static GoogleAds_CS instance;

    // You should replace these with your own ad unit IDs.
    private string ANDROID_INTERSTITIAL_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private string IOS_INTERSTITIAL_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

    public static GoogleAds_CS Instance
    {
        get
        {
            // If this is read before any Awake has run, the getter searches the scene for the
            // component and keeps its GameObject across scene loads.
            if (instance == null)
            {
                instance = FindObjectOfType<GoogleAds_CS>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    void Awake()
    {
        // The first copy to wake becomes the shared one; any later copy, such as one in a reloaded
        // scene, destroys its whole GameObject.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (interstitialInit == false)
        {
            InitInterstitial();
        }
    }


    public void ShowInterstitial()
    {
        if (interstitial != null)
        {
            // With no loaded ad the call does nothing, and it does not start a new load.
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
    }


    void InitInterstitial()
    {
        string adUnitId = ANDROID_INTERSTITIAL_AD_UNIT_ID;

        interstitial = new InterstitialAd(adUnitId);
        // The handlers are attached before LoadAd so that a load result coming back from that call
        // is not missed.
        interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
        interstitial.OnAdOpening += Interstitial_OnAdOpening;
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;

        // Create an empty ad request.
        request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);

        interstitialInit = true;
    }

    void Interstitial_OnAdLoaded(object sender, System.EventArgs e)
    {
        interstitialLoaded = true;
    }

    void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        interstitialLoaded = false;
    }

    void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        WwiseController_CS.Instance.PostEvent("advert_off", gameObject);
        interstitialLoaded = false;
        // An interstitial can be shown only once, so closing it requests the next ad straight
        // away.
        request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    void Interstitial_OnAdOpening(object sender, System.EventArgs e)
    {
        WwiseController_CS.Instance.PostEvent("advert_on", gameObject);
    }
}

/*
 * Sends screen-view hits to the Google Analytics collect endpoint as hand-built GET URLs. Awake
 * keeps a single persistent instance, and Start records the screen resolution and the device
 * identifier once. LogScreen reuses those two values and the Inspector fields to build one URL for
 * each non-empty property ID, then starts a WWW request for each URL. LogScreen therefore relies
 * on Start having filled screenRes and clientID.
 */
using UnityEngine;


public class GoogleAnalytics_CS : MonoBehaviour {

    public static GoogleAnalytics_CS instance;


    public string bundleID;
    public string appName;
    public string appVersion;
    /// <summary>
    /// Built in Start as width x height, for example 1080x1920, and sent as the sr field.
    /// </summary>
    private string screenRes;
    /// <summary>
    /// SystemInfo.deviceUniqueIdentifier, sent as cid so that all hits from one device share a
    /// client ID.
    /// </summary>
    private string clientID;

    /// <summary>
    /// These are set in the Inspector, and an empty value turns off the hits sent to that property.
    /// </summary>
    public string propertyIdSymefenAndroid = "UA-XXXXXXXX-11";
    public string propertyIdSymefenIos = "UA-XXXXXXXX-10";

    public string propertyIdWellalinAndroid = "UA-XXXXXXXX-11";
    public string propertyIdWellalinIos = "UA-XXXXXXXX-10";

    public static GoogleAnalytics_CS Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GoogleAnalytics_CS>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    void Awake()
    {

        if (instance == null)
        {

            instance = this;

            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        screenRes = Screen.width.ToString() + "x" + Screen.height.ToString();
        clientID = SystemInfo.deviceUniqueIdentifier;
    }

    public void LogScreen(string title)
    {
        string url = string.Empty;

        // Each non-empty property ID gets its own hit. With both IDs set, one LogScreen call sends
        // two requests that differ only in tid.
        if (propertyIdSymefenAndroid != string.Empty)
        {
            //ANDROID ONLY
            url =
      "http://www.google-analytics.com/collect" +
      "?v=1" +
      "&ul=en-us" +
      "&t=appview" +
      "&sr=" + WWW.EscapeURL(screenRes) +
      "&an=" + WWW.EscapeURL(appName) +
	  "&a=448166238" +

      "&tid=" + WWW.EscapeURL(propertyIdSymefenAndroid) +
      "&aid=" + WWW.EscapeURL(bundleID) +
      "&cid=" + WWW.EscapeURL(clientID) +
      "&_u=.sB" + 

      "&av=" + WWW.EscapeURL(appVersion) +
      "&_v=ma1b3" +

      "&cd=" + WWW.EscapeURL(title) +
      "&qt=2500" +
      "&z=185" +
      string.Empty;

            // WWW starts the request when it is constructed, and the response is never awaited or
            // read.
            WWW w = new WWW(url);
        }

        // Builds the same URL as above, tagged with the second property ID.
        if (propertyIdWellalinAndroid != string.Empty)
        {
            //ANDROID ONLY
            url =
     "http://www.google-analytics.com/collect" +
     "?v=1" +
     "&ul=en-us" +
     "&t=appview" +
     "&sr=" + WWW.EscapeURL(screenRes) +
     "&an=" + WWW.EscapeURL(appName) +
     "&a=448166238" +

     "&tid=" + WWW.EscapeURL(propertyIdWellalinAndroid) +
     "&aid=" + WWW.EscapeURL(bundleID) +
     "&cid=" + WWW.EscapeURL(clientID) +
     "&_u=.sB" +

     "&av=" + WWW.EscapeURL(appVersion) +
     "&_v=ma1b3" +

     "&cd=" + WWW.EscapeURL(title) +
     "&qt=2500" +
     "&z=185" +
     string.Empty;

            WWW w = new WWW(url);
        }
    }
}

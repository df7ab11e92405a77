using UnityEngine;
using System;

public class Share_CS : MonoBehaviour
{

    public string ScreenshotName = "screenshot.png";
    private string screenShotPath = string.Empty;
    private string textToShare = string.Empty;
    private string gameLink = "Play Goat Turbo Attack \nhttp://www.games.example/get/GOAT";
    private string subject = "GTA - Goat Turbo Attack";
    private string gameLinkAndroid = "Play Goat Turbo Attack \nhttp://www.games.example/get/GOAT";
    private string gameLinkIos = "Play Goat Turbo Attack \nhttp://www.games.example/get/GOAT";

    public void ShareScreenshotWithText(string text)
    {

#if UNITY_ANDROID

        gameLink = gameLinkAndroid;

        screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        Application.CaptureScreenshot(ScreenshotName);
        textToShare = text;
        Invoke("ShareAll", 0.35f);
#elif UNITY_IPHONE
        gameLink = gameLinkIos;
#endif
    }

    void ShareAll()
    {
        Share(textToShare, screenShotPath, gameLink);

    }


    public void ShareShot()
    {
        screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        Share("Got something important to do today? Don't play this game!", screenShotPath, gameLink);
    }

    #region Native Share

    public void Share(string shareText, string imagePath, string gameLink, string subject = "")
    {

#if UNITY_ANDROID
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));


        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");


        //subject could be the app name if you are sharing to other application
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + "\n" + gameLink);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        //Call createChooser method of activity class
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);

        currentActivity.Call("startActivity", chooser);
#endif
    }

    #endregion
}

/*
 * Shows Unity Ads videos. VideoAvailable reports whether an ad can be shown, PlayVideo shows one
 * and keeps the caller's GameController_CS, and OnVideoCallBack reports the result to that
 * controller.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds_CS : MonoBehaviour
{
    private GameController_CS gameController = null;

    // Use this for initialization
    void Start()
    {

    }

    public bool VideoAvailable()
    {
        if (Advertisement.isSupported && Advertisement.IsReady())
        {
            return true;
        }
        return false;
    }

    public void PlayVideo(GameController_CS gameControllerRec)
    {
        // Only the first controller passed in is kept, and later calls reuse it for the callback.
        if (gameController == null)
        {
            gameController = gameControllerRec;
        }

        if (Advertisement.isSupported && Advertisement.IsReady() && Advertisement.isShowing == false)
        {
            WwiseController_CS.Instance.PostEvent("advert_on", gameObject);
            ShowOptions options = new ShowOptions();
            options.resultCallback = OnVideoCallBack;
            Advertisement.Show(null, options);
        }
    }

    public void OnVideoCallBack(ShowResult result)
    {
        WwiseController_CS.Instance.PostEvent("advert_off", gameObject);
        // Only a video watched to the end counts as success; skipped or failed shows call
        // VideoEndFalse.
        if (result == ShowResult.Finished)
        {
            gameController.VideoEndTrue();
        }
        else
        {
            gameController.VideoEndFalse();
        }
    }
}

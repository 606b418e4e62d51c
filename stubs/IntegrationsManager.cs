// Stand-in for the ad service: it shows no banner, takes the ad requests the game raises through
// AceEvents and answers each, with one log line, that no ad is to be had. It never grants a reward.
using UnityEngine;

public class IntegrationsManager : MonoBehaviour
{
    public static IntegrationsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        AceEvents.showAdd += NoAd;
        AceEvents.showVideo += NoVideo;
        AceEvents.CheckIfVideoAvailable += NoVideo;
    }

    void OnDisable()
    {
        AceEvents.showAdd -= NoAd;
        AceEvents.showVideo -= NoVideo;
        AceEvents.CheckIfVideoAvailable -= NoVideo;
    }

    public void ShowBanner()
    {
        Debug.Log("Ads: banner asked, none to show");
    }

    void NoAd(object obj, System.EventArgs args)
    {
        Debug.Log("Ads: ad '" + obj + "' asked, none to show");
    }

    void NoVideo(object obj, System.EventArgs args)
    {
        Debug.Log("Ads: reward video asked, none available");
    }
}

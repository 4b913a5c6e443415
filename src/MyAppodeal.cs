/*
 * Wraps the Appodeal ad SDK behind a lazily created singleton, which Init registers as the
 * listener for banner, interstitial, skippable and rewarded callbacks. Init must run first; until
 * then the show methods that return bool report success without showing anything. The show methods
 * and the shown callbacks set isShow, and OnApplicationFocus reads it so that an ad which took
 * focus does not trigger another on return. The path set by show calls labels each analytics event
 * logged from the callbacks.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class MyAppodeal : IBannerAdListener, IInterstitialAdListener, IRewardedVideoAdListener, ISkippableVideoAdListener
{
    private static MyAppodeal _instance;
    public static MyAppodeal instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MyAppodeal();
            }
            return _instance;
        }
    }

    const float timerDelay = 5.0f;
    public bool isInit = false;
    /// <summary>
    /// True while an ad was just shown, or when a focus loss happened with the keyboard visible. It
    /// starts true, so the first focus gain requests no ad.
    /// </summary>
    public bool isShow = true;
    /// <summary>
    /// Shared by all ad kinds and replaced only when a show call passes a non-empty value, so an
    /// event can carry an earlier label.
    /// </summary>
    public string path = string.Empty;
    private System.DateTime dateTime;

    private string appKey = "YOUR_APPODEAL_APP_KEY"; // App Key

    /// <summary>
    /// Registers this object for each ad kind's callbacks, disables the listed networks, confirms
    /// skippable video and initializes all four ad types in one call. isInit is set right away,
    /// without waiting for any load callback.
    /// </summary>
    public void Init()
    {
        if (appKey == string.Empty) return;
        Debug.Log("MyAppodeal Init");
        Appodeal.setTesting(false);
        Appodeal.setBannerCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setSkippableVideoCallbacks(this);
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.disableNetwork("avocarrot");
        Appodeal.disableNetwork("facebook");
        Appodeal.disableNetwork("flurry");
        Appodeal.disableNetwork("mailru");
        Appodeal.disableNetwork("startapp");
        Appodeal.disableNetwork("yandex");
        Appodeal.disableNetwork("inmobi");
        Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO | Appodeal.REWARDED_VIDEO | Appodeal.BANNER);
        MyAppodeal.instance.isInit = true;
    }

    public static void SetShow(bool value)
    {
        MyAppodeal.instance.isShow = value;
    }

    public static void SetPath(string path)
    {
        MyAppodeal.instance.path = path;
    }

    //Interstitial

    public static bool statusInterstitial()
    {
        return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
    }

    /// <summary>
    /// Before Init, isShow becomes true and true is returned. When nothing is loaded, false is
    /// returned and isShow is unchanged; otherwise isShow takes the SDK's show result. The other
    /// show methods follow the same order.
    /// </summary>
    public static bool showInterstitial(string path = "")
    {
        Debug.Log("showInterstitial");
        if (path != string.Empty)
            SetPath(path);

        if (!MyAppodeal.instance.isInit) {
            MyAppodeal.instance.isShow = true;
            return MyAppodeal.instance.isShow;
        }
        if (!statusInterstitial())
            return false;

        MyAppodeal.instance.isShow = Appodeal.show(Appodeal.INTERSTITIAL);
        return MyAppodeal.instance.isShow;
    }

    public void onInterstitialLoaded()
    {
        Debug.Log("Interstitial loaded");
    }

    public void onInterstitialFailedToLoad()
    {
        Debug.Log("Interstitial failed");
    }

    /// <summary>
    /// Setting isShow here means the focus gained back after the ad closes does not launch another
    /// interstitial.
    /// </summary>
    public void onInterstitialShown()
    {
        MyAppMetrica.LogEvent("Banner", "Interstitial", MyAppodeal.instance.path, "Shown");
        MyAppodeal.instance.isShow = true;
        Debug.Log("Interstitial opened");
    }

    public void onInterstitialClicked ()
    {
        MyAppMetrica.LogEvent("Banner", "Interstitial", MyAppodeal.instance.path, "Clicked");
        Debug.Log("Interstitial clicked");
    }

    public void onInterstitialClosed()
    {
        MyAppMetrica.LogEvent("Banner", "Interstitial", MyAppodeal.instance.path, "Closed");
        Debug.Log("Interstitial closed");
    }

    //Skippable Video

    public static bool statusSkippableVideo()
    {
        return Appodeal.isLoaded(Appodeal.SKIPPABLE_VIDEO);
    }

    public static bool showSkippableVideo(string path = "")
    {
        if (path != string.Empty)
            SetPath(path);

        Debug.Log("showSkippableVideo");
        if (!MyAppodeal.instance.isInit)
        {
            MyAppodeal.instance.isShow = true;
            return MyAppodeal.instance.isShow;
        }
        if (!statusSkippableVideo())
            return false;

        MyAppodeal.instance.isShow = Appodeal.show(Appodeal.SKIPPABLE_VIDEO);
        return MyAppodeal.instance.isShow;
    }

    public void onSkippableVideoLoaded()
    {
        Debug.Log("Skippable Video loaded");
    }

    public void onSkippableVideoFailedToLoad()
    {
        Debug.Log("Skippable Video failed");
    }

    public void onSkippableVideoShown()
    {
        MyAppMetrica.LogEvent("Banner", "SkippableVideo", MyAppodeal.instance.path, "Shown");
        MyAppodeal.instance.isShow = true;
        Debug.Log("Skippable Video opened");
    }

    public void onSkippableVideoClosed()
    {
        MyAppMetrica.LogEvent("Banner", "SkippableVideo", MyAppodeal.instance.path, "Closed");
        Debug.Log("Skippable Video closed");
    }

    public void onSkippableVideoFinished ()
    {
        MyAppMetrica.LogEvent("Banner", "SkippableVideo", MyAppodeal.instance.path, "Finished");
        Debug.Log("Skippable Video finished");
    }

    //Rewarded Video

    public static bool statusRewardedVideo()
    {
        return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
    }

    /// <summary>
    /// Takes no path, so its events reuse whatever path the last ad call set.
    /// </summary>
    public static bool showRewardedVideo()
    {
        Debug.Log("showRewardedVideo");
        if (!MyAppodeal.instance.isInit)
        {
            MyAppodeal.instance.isShow = true;
            return MyAppodeal.instance.isShow;
        }
        if (!statusRewardedVideo())
            return false;

        MyAppodeal.instance.isShow = Appodeal.show(Appodeal.REWARDED_VIDEO);
        return MyAppodeal.instance.isShow;
    }

    public void onRewardedVideoLoaded()
    {
        Debug.Log("Rewarded Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        Debug.Log("Rewarded Video failed");
    }

    public void onRewardedVideoShown()
    {
        MyAppMetrica.LogEvent("Banner", "RewardedVideo", MyAppodeal.instance.path, "Shown");
        MyAppodeal.instance.isShow = true;
        Debug.Log("Rewarded Video opened");
    }

    public void onRewardedVideoClosed()
    {
        MyAppMetrica.LogEvent("Banner", "RewardedVideo", MyAppodeal.instance.path, "Closed");
        Debug.Log("Rewarded Video closed");
    }

    /// <summary>
    /// The reward amount and name are only written to the debug log here.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        MyAppMetrica.LogEvent("Banner", "RewardedVideo", MyAppodeal.instance.path, "Finished");
        Debug.Log("Rewarded Video Reward: " + amount + " " + name);
    }

    //Non skippable Video

    public void onNonSkippableVideoLoaded()
    {
        Debug.Log("NonSkippable Video loaded");
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        Debug.Log("NonSkippable Video failed");
    }

    /// <summary>
    /// These handlers follow the same pattern as the skippable ones, including setting isShow when
    /// an ad is shown.
    /// </summary>
    public void onNonSkippableVideoShown()
    {
        MyAppMetrica.LogEvent("Banner", "NonSkippableVideo", MyAppodeal.instance.path, "Shown");
        MyAppodeal.instance.isShow = true;
        Debug.Log("NonSkippable Video opened");
    }

    public void onNonSkippableVideoClosed()
    {
        MyAppMetrica.LogEvent("Banner", "NonSkippableVideo", MyAppodeal.instance.path, "Closed");
        Debug.Log("NonSkippable Video closed");
    }

    public void onNonSkippableVideoFinished ()
    {
        MyAppMetrica.LogEvent("Banner", "NonSkippableVideo", MyAppodeal.instance.path, "Finished");
        Debug.Log("NonSkippable Video finished");
    }

    //Banner

    public static void showBanner()
    {
        // Shows the banner at the bottom; hideBanner uses the general banner flag.
        Appodeal.show(Appodeal.BANNER_BOTTOM);
    }

    public static void hideBanner()
    {
        Appodeal.hide(Appodeal.BANNER);
    }

    public void onBannerLoaded()
    {
        Debug.Log("Banner loaded");
    }

    public void onBannerFailedToLoad()
    {
        Debug.Log("Banner failed");
    }

    public void onBannerShown()
    {
        Debug.Log("Banner opened");
    }

    public void onBannerClicked()
    {
        Debug.Log("banner clicked");
    }

    //Skippable Video or Interstitial

    public static bool statusInterstitialOrSkippableVideo ()
    {
        // Passes both ad types as one OR-ed mask to a single isLoaded call.
        return Appodeal.isLoaded (Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO);
    }

    public static bool showInterstitialOrSkippableVideo(string path = "")
    {
        if (path != string.Empty)
            SetPath(path);

        Debug.Log("showInterstitialOrSkippableVideo");
        if (!MyAppodeal.instance.isInit)
        {
            MyAppodeal.instance.isShow = true;
            return MyAppodeal.instance.isShow;
        }
        if (!statusInterstitialOrSkippableVideo())
            return false;

        MyAppodeal.instance.isShow = Appodeal.show(Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO);
        return MyAppodeal.instance.isShow;
    }


    /// <summary>
    /// MyAppodealPrefab calls this on each focus change. On gaining focus, an interstitial is
    /// requested unless isShow is set, then isShow is cleared, so the next return requests one
    /// unless the flag is set again. On losing focus, the time is recorded and a visible keyboard
    /// also sets isShow. Example: an interstitial shows and its callback sets isShow true; when
    /// focus returns no new ad is requested, and the flag is cleared.
    /// </summary>
    public static void OnApplicationFocus(bool focusStatus)
    {
        Debug.Log("isShow " + MyAppodeal.instance.isShow +
            " OnApplicationFocus " + focusStatus +
            " TouchScreenKeyboard " + TouchScreenKeyboard.visible);

        if (focusStatus)
        {
            if (MyAppodeal.instance.isShow == false)
            {
                MyAppodeal.showInterstitial("OnApplicationFocus");
            }
            MyAppodeal.instance.isShow = false;
        }
        else
        {
            MyAppodeal.instance.dateTime = System.DateTime.Now;
            MyAppodeal.instance.isShow = MyAppodeal.instance.isShow || TouchScreenKeyboard.visible;
        }
    }
}

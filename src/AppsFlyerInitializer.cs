/*
 * Starts the AppsFlyer SDK when the component starts, but only if enableAppsflyer is ticked. It
 * sets the key, app ID and debug mode, registers the in-app billing and conversion-data callbacks,
 * and then reports the app launch.
 */
using UnityEngine;

public class AppsFlyerInitializer : MonoBehaviour
{
    public bool enableAppsflyer = false;
    public string appID = "com.lantevia.gametitle";
    // Use this for initialization
    void Start()
    {
        if (enableAppsflyer == true)
        {
            InitializeAppsFlyers();
        }
    }

    void InitializeAppsFlyers()
    {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID(appID);
        AppsFlyer.setIsDebug(true);

        AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");

        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");

        AppsFlyer.trackAppLaunch();

    }
}

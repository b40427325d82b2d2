// Stand-in for the AppsFlyer install-tracking plugin: its static calls, recorded in `calls`.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static readonly List<string> calls = new List<string>();
    static AppsFlyer() { Engine.Resetting += calls.Clear; }

    static void Record(string call, params string[] args) { calls.Add(call + "(" + string.Join(", ", args) + ")"); }

    public static void setAppsFlyerKey(string key) { Record("setAppsFlyerKey", key); }
    public static void setAppID(string appID) { Record("setAppID", appID); }
    public static void setIsDebug(bool isDebug) { Record("setIsDebug", isDebug.ToString()); }
    public static void createValidateInAppListener(string objectName, string success, string failure) { Record("createValidateInAppListener", objectName, success, failure); }
    public static void loadConversionData(string objectName, string success, string failure) { Record("loadConversionData", objectName, success, failure); }
    /// <summary>
    /// Only records the call; the real plugin reports the launch through the native AppsFlyer SDK.
    /// </summary>
    public static void trackAppLaunch() { Record("trackAppLaunch"); }
}

// Stand-in for the engine's ad service (UnityEngine.Advertisements): no ad is ready unless the host readies a placement.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Placement -> the result its ad will report when shown.
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();
        static Advertisement() { Engine.Resetting += ready.Clear; }

        // Host: an ad is loaded for the placement, and this is how the player will leave it.
        public static void SetReady(string placementId, ShowResult result) { ready[placementId] = result; }

        public static bool IsReady(string placementId)
        {
            return placementId != null && ready.ContainsKey(placementId);
        }

        // The shown ad is used up; showing one that is not ready fails.
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ready[placementId] : ShowResult.Failed;
            if (placementId != null)
                ready.Remove(placementId);
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}

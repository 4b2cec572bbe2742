// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt:
// no ad is shown here; Show reports at once that the ad played through.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback(ShowResult.Finished);
    }
}

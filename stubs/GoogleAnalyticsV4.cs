// Stand-in for the Google Analytics plug-in for Unity (GoogleAnalyticsV4), an analytics service that is not rebuilt:
// nothing is sent; each call writes one Debug.Log line naming the event and its values.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string bundleVersion;

    public void StartSession() => Debug.Log("GoogleAnalyticsV4 StartSession");

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Debug.Log("GoogleAnalyticsV4 LogEvent " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
}

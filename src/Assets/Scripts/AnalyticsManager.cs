/*
 * Keeps one analytics object alive across scene loads and sends gameplay events to the Google
 * Analytics component assigned in the Inspector. The static instance is set only after Start runs.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager instance;
    public GoogleAnalyticsV4 googleAnalytics;
    void Start()
    {
        // A later copy finds the earlier one still alive and removes itself before touching the
        // session.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);

        instance = this;
        googleAnalytics.StartSession();
        if (Application.platform == RuntimePlatform.Android)
        {
            googleAnalytics.bundleVersion = Application.version;
        }
        else
        {
            googleAnalytics.bundleVersion = Application.version;
        }


    }
    public void SendEventWhenUpgrade()
    {
        // The event value is the sum of the three saved levels, e.g. 3 + 2 + 1 = 6. Missing keys
        // count as 0.
        googleAnalytics.LogEvent("InGame", "UPGRADE_COUNT", "UPGRADED", PlayerPrefs.GetInt("ForceLevel") + PlayerPrefs.GetInt("MomentumLevel") + PlayerPrefs.GetInt("ResistanceLevel"));
    }
    public void SendEventWhenWatchAd()
    {
        Debug.LogWarning("Offline game started.");
        googleAnalytics.LogEvent("InGame", "Watched Ad", "Ad finished", PlayerPrefs.GetInt("TotalAdWatch"));
    }
    public void SendEventWhenTimerFinishesOnOnline()
    {
        Debug.LogWarning("Game finished by timer.");
        googleAnalytics.LogEvent("InGame", "game_finish", "online_game_finished_by_timer", 0);
    }
}

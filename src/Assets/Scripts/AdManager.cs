/*
 * Shows a rewarded video through Unity Ads and grants the reward only when the result is Finished.
 * For the hourly bonus it stores the current time under x2SavedTime, counts the view and reports
 * it to AnalyticsManager. Awake publishes the instance.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public enum RewardedType { HourlyBonus }

    private void Awake()
    {
        instance = this;
    }

    public void ShowRewardedAd(RewardedType rewardedType)
    {
        var options = new ShowOptions { resultCallback = result => HandleShowResult(result, rewardedType) };
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result, RewardedType rewardedType)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }

        switch (rewardedType)
        {
            case RewardedType.HourlyBonus:
                PlayerPrefs.SetString("x2SavedTime", DateTime.Now.ToString());
                // A missing key reads as 0, so the first watch stores 1.
                PlayerPrefs.SetInt("TotalAdWatch", PlayerPrefs.GetInt("TotalAdWatch") + 1);
                AnalyticsManager.instance.SendEventWhenWatchAd();
                break;
        }
    }
}

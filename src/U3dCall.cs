/*
 * Opens store pages and a share mail draft through Application.OpenURL, all keyed on
 * GameR.packageName, and passes leaderboard and achievement requests straight to SocialAndroid.
 * The share body is escaped with Uri.EscapeDataString, so the store link's ':', '/', '?' and '='
 * survive inside the mailto query.
 */
using System;
using UnityEngine;

// Platform calls: package check, store pages, share, and Play Games through SocialAndroid.
public static class U3dCall
{
    public static bool CheckPackage()
    {
        return Application.identifier == GameR.packageName;
    }

    public static void RateGame()
    {
        OpenDownload(GameR.packageName);
    }

    public static void OpenDownload(string package)
    {
        Application.OpenURL("market://details?id=" + package);
    }

    public static void ShareOther()
    {
        Application.OpenURL("mailto:?body=" + Uri.EscapeDataString("https://play.google.com/store/apps/details?id=" + GameR.packageName));
    }

    public static void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        SocialAndroid.socialAndroid.ShowLeaderboardsRequested(maxlevel, type);
    }

    public static void ShowAchievementsRequested(int maxlevel)
    {
        SocialAndroid.socialAndroid.ShowAchievementsRequested(maxlevel);
    }
}

/*
 * Static entry points for leaderboards and achievements: the two show methods forward to the
 * Android game services interface, while the score and achievement send methods do nothing here.
 */
using UnityEngine;

public class AVGameCenterUnity
{
    // game center keys
    public const string LEADERBOARD_SCORE = "com.angry.gran.running.leaderboard.score";
    public const string LEADERBOARD_DIST = "com.angry.gran.running.london.leaderboard.distance";
    
    public static void ShowLeaderboards()
    {
        // Open the leaderboards dialog.
        AVAndroidInterface.GameServices.ShowLeaderboards();
    }
    public static void ShowAchievements()
    {
        AVAndroidInterface.GameServices.ShowAchievements();
    }
    public static void SendAchievement(float progress, string achievement)
    {
    }
    public static void SendScore(int score, string leaderboard)
    {
    }
}

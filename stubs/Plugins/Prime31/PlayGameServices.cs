// Stand-in for Prime31's Play Game Services plug-in (PlayGameServices, GPGManager, GPGAchievementMetadata, GPGScore): the player is never signed in.
using System;
using System.Collections.Generic;

public static class PlayGameServices
{
    /// <summary>Sign-in fails at once through authenticationFailedEvent.</summary>
    public static void authenticate() { GPGManager.AuthenticationFailed("Not signed in: no Play Games service here."); }
    public static void signOut() { }
    public static bool isSignedIn() { return false; }
    public static void showAchievements() { }
    public static void showLeaderboards() { }
    public static void reloadAchievementAndLeaderboardData() { }
    public static List<GPGAchievementMetadata> getAllAchievementMetadata() { return new List<GPGAchievementMetadata>(); }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        GPGManager.UnlockAchievementFailed(achievementId, "Not signed in.");
    }
}

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;
    public static event Action licenseCheckFailedEvent;
    public static event Action<string> profileImageLoadedAtPathEvent;
    public static event Action userSignedOutEvent;
    public static event Action<string> reloadDataForKeyFailedEvent;
    public static event Action<string> reloadDataForKeySucceededEvent;
    public static event Action<string> loadCloudDataForKeyFailedEvent;
    public static event Action<int, string> loadCloudDataForKeySucceededEvent;
    public static event Action<string> updateCloudDataForKeyFailedEvent;
    public static event Action<int, string> updateCloudDataForKeySucceededEvent;
    public static event Action<string> clearCloudDataForKeyFailedEvent;
    public static event Action<string> clearCloudDataForKeySucceededEvent;
    public static event Action<string> deleteCloudDataForKeyFailedEvent;
    public static event Action<string> deleteCloudDataForKeySucceededEvent;
    public static event Action<string, string> unlockAchievementFailedEvent;
    public static event Action<string, bool> unlockAchievementSucceededEvent;
    public static event Action<string, string> incrementAchievementFailedEvent;
    public static event Action<string, bool> incrementAchievementSucceededEvent;
    public static event Action<string, string> revealAchievementFailedEvent;
    public static event Action<string> revealAchievementSucceededEvent;
    public static event Action<string, string> submitScoreFailedEvent;
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
    public static event Action<string, string> loadScoresFailedEvent;
    public static event Action<List<GPGScore>> loadScoresSucceededEvent;

    internal static void AuthenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
    internal static void UnlockAchievementFailed(string id, string error) { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error); }
}

public class GPGAchievementMetadata
{
    public string achievementId, achievementDescription, name;
    public int state, type, completedSteps, numberOfSteps;
    public float progress;
}

public class GPGScore { }

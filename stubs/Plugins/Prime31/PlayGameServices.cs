// Stand-in for Prime31's Play Game Services plug-in (PlayGameServices, GPGManager, GPGAchievementMetadata, GPGScore): sign-in succeeds as the local account of the sign-in setting (Prime31.LocalAccount), which keeps the achievements the game unlocks; the achievement and leaderboard screens are printed to the log.
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;

public static class PlayGameServices
{
    /// <summary>The signed-in player's account, null when signed out.</summary>
    internal static LocalAccount Player;

    /// <summary>Signs the local account in at once, through authenticationSucceededEvent with its name.</summary>
    public static void authenticate()
    {
        Player = LocalAccount.Load();
        GPGManager.AuthenticationSucceeded(Player.Name);
    }

    public static void signOut()
    {
        if (Player == null) return;
        Player = null;
        GPGManager.UserSignedOut();
    }

    public static bool isSignedIn() { return Player != null; }

    /// <summary>Prints the achievements screen: each of the game's achievements, unlocked or not.</summary>
    public static void showAchievements()
    {
        if (Player == null) { Debug.Log("Play Games: sign in to see achievements."); return; }
        Debug.Log("Play Games achievements of " + Player.Name + ":" + string.Concat(Player.Achievements.Select(a =>
            "\n  [" + (a.Unlocked ? "x" : " ") + "] " + a.Name + " - " + a.Description)));
    }

    /// <summary>Prints the leaderboards screen: no score has been submitted, so every leaderboard is empty.</summary>
    public static void showLeaderboards()
    {
        if (Player == null) { Debug.Log("Play Games: sign in to see leaderboards."); return; }
        Debug.Log("Play Games leaderboards of " + Player.Name + ": no scores submitted.");
    }

    /// <summary>Reloads the signed-in player's data at once, through reloadDataForKeySucceededEvent.</summary>
    public static void reloadAchievementAndLeaderboardData()
    {
        if (Player == null) { GPGManager.ReloadDataFailed("Not signed in."); return; }
        Player = LocalAccount.Load();
        GPGManager.ReloadDataSucceeded(string.Empty);
    }

    /// <summary>The game's achievements: state 0 when unlocked, 1 when revealed and still locked.</summary>
    public static List<GPGAchievementMetadata> getAllAchievementMetadata()
    {
        if (Player == null) return new List<GPGAchievementMetadata>();
        return Player.Achievements.Select(a => new GPGAchievementMetadata { achievementId = a.Id, name = a.Name, achievementDescription = a.Description,
            state = a.Unlocked ? 0 : 1, numberOfSteps = 1, completedSteps = a.Unlocked ? 1 : 0, progress = a.Unlocked ? 1f : 0f }).ToList();
    }

    /// <summary>Unlocks and keeps one of the game's achievements; the event tells whether it was newly unlocked.</summary>
    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        LocalAccount.Achievement achievement = Player == null ? null : Player.Achievements.FirstOrDefault(a => a.Id == achievementId);
        if (achievement == null) { GPGManager.UnlockAchievementFailed(achievementId, Player == null ? "Not signed in." : "No such achievement."); return; }
        bool newly = !achievement.Unlocked;
        achievement.Unlocked = true;
        Player.Save();
        if (newly && showsCompletionNotification) Debug.Log("Play Games: achievement unlocked: " + achievement.Name);
        GPGManager.UnlockAchievementSucceeded(achievementId, newly);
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

    internal static void AuthenticationSucceeded(string player) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(player); }
    internal static void UserSignedOut() { if (userSignedOutEvent != null) userSignedOutEvent(); }
    internal static void ReloadDataSucceeded(string param) { if (reloadDataForKeySucceededEvent != null) reloadDataForKeySucceededEvent(param); }
    internal static void ReloadDataFailed(string error) { if (reloadDataForKeyFailedEvent != null) reloadDataForKeyFailedEvent(error); }
    internal static void UnlockAchievementSucceeded(string id, bool newlyUnlocked) { if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, newlyUnlocked); }
    internal static void UnlockAchievementFailed(string id, string error) { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error); }
}

public class GPGAchievementMetadata
{
    public string achievementId, achievementDescription, name;
    public int state, type, completedSteps, numberOfSteps;
    public float progress;
}

public class GPGScore { }

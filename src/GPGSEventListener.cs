using UnityEngine;
using System.Collections.Generic;

// GPGSEventListener subscribes to Google Play Game Services events and logs them.
public class GPGSEventListener
{

	/// <summary>
	/// Subscribes to plugin events; each handler added here must be removed in Disable, or the
	/// plugin keeps calling a detached listener.
	/// </summary>
	public void Start() {
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
		
		// Profile management
		GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;

		// Sign out management
		GPGManager.userSignedOutEvent += userSignedOutEvent;


		// Cloud data accessors
		GPGManager.reloadDataForKeyFailedEvent += reloadDataForKeyFailedEvent;
		GPGManager.reloadDataForKeySucceededEvent += reloadDataForKeySucceededEvent;

		GPGManager.loadCloudDataForKeyFailedEvent += loadCloudDataForKeyFailedEvent;
		GPGManager.loadCloudDataForKeySucceededEvent += loadCloudDataForKeySucceededEvent;

		GPGManager.updateCloudDataForKeyFailedEvent += updateCloudDataForKeyFailedEvent;
		GPGManager.updateCloudDataForKeySucceededEvent += updateCloudDataForKeySucceededEvent;

		GPGManager.clearCloudDataForKeyFailedEvent += clearCloudDataForKeyFailedEvent;
		GPGManager.clearCloudDataForKeySucceededEvent += clearCloudDataForKeySucceededEvent;
		
		GPGManager.deleteCloudDataForKeyFailedEvent += deleteCloudDataForKeyFailedEvent;
		GPGManager.deleteCloudDataForKeySucceededEvent += deleteCloudDataForKeySucceededEvent;


		// Achievements accessors
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;

		GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;

		GPGManager.revealAchievementFailedEvent += revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent += revealAchievementSucceededEvent;
		
		
		// Leaderboards accessors
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		
		GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
	}

	/// <summary>
	/// Mirrors Start exactly; the handlers are method groups, so each removal matches the instance
	/// handler added in Start.
	/// </summary>
	public void Disable()
	{

		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
		
		// Profile management
		GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
		
		// Sign out management
		GPGManager.userSignedOutEvent -= userSignedOutEvent;
		
		
		// Cloud data accessors
		GPGManager.reloadDataForKeyFailedEvent -= reloadDataForKeyFailedEvent;
		GPGManager.reloadDataForKeySucceededEvent -= reloadDataForKeySucceededEvent;
		
		GPGManager.loadCloudDataForKeyFailedEvent -= loadCloudDataForKeyFailedEvent;
		GPGManager.loadCloudDataForKeySucceededEvent -= loadCloudDataForKeySucceededEvent;
		
		GPGManager.updateCloudDataForKeyFailedEvent -= updateCloudDataForKeyFailedEvent;
		GPGManager.updateCloudDataForKeySucceededEvent -= updateCloudDataForKeySucceededEvent;
		
		GPGManager.clearCloudDataForKeyFailedEvent -= clearCloudDataForKeyFailedEvent;
		GPGManager.clearCloudDataForKeySucceededEvent -= clearCloudDataForKeySucceededEvent;
		
		GPGManager.deleteCloudDataForKeyFailedEvent -= deleteCloudDataForKeyFailedEvent;
		GPGManager.deleteCloudDataForKeySucceededEvent -= deleteCloudDataForKeySucceededEvent;
		
		
		// Achievements accessors
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
		
		GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
		
		GPGManager.revealAchievementFailedEvent -= revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent -= revealAchievementSucceededEvent;
		
		
		// Leaderboards accessors
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
		
		GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
	}

	// This event is sent when the authentication of the user with a Google account succeeds.
	void authenticationSucceededEvent( string param )
	{
		Debug.Log( "authenticationSucceededEvent: " + param );
		// Sign-in alone does not mark the manager online; that waits for the reload to finish,
		// which raises reloadDataForKeySucceededEvent.
		PlayGameServices.reloadAchievementAndLeaderboardData();
	}

	// This event is sent when the authentication of the user with a Google account fails.
	void authenticationFailedEvent( string error )
	{
		Debug.Log( "authenticationFailedEvent: " + error );
		// Reaches the manager through the static Instance, so it fails if the manager has been
		// destroyed.
		AchievementManager.Instance.SetAuthenticated(false);
	}

	// This event is sent when the application license verification has failed.
	void licenseCheckFailedEvent()
	{
		Debug.Log("licenseCheckFailedEvent");
	}
	
	// This event is sent when the profile image loading is done.
	void profileImageLoadedAtPathEvent( string path )
	{
		Debug.Log( "profileImageLoadedAtPathEvent: " + path );
	}

	// This event is sent when the user is signed off of Google Play Game Services in the app.
	void userSignedOutEvent()
	{
		Debug.Log( "userSignedOutEvent" );
		AchievementManager.Instance.SetAuthenticated(false);
	}
	
	// This event is sent when the cloud data reloading has failed.
	void reloadDataForKeyFailedEvent( string error )
	{
		Debug.Log( "reloadDataForKeyFailedEvent: " + error );
	}

	// This event is sent when the data is available in the cloud.
	void reloadDataForKeySucceededEvent( string param )
	{
		Debug.Log( "reloadDataForKeySucceededEvent: " + param );
		// This reload success is the only place that marks the manager signed in and fills the
		// achievement cache.
		AchievementManager.Instance.SetAuthenticated(true);
	}

	// Cloud data accessors
	
	// This event is sent when a cloud data load operation has failed with some error.
	void loadCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log("loadCloudDataForKeyFailedEvent: " + error);
	}
	
	// This event is sent when a cloud data load operation has succeeded.
	// The data argument contains the loaded data, which could also be empty.
	void loadCloudDataForKeySucceededEvent( int key, string data )
	{
		Debug.Log("loadCloudDataForKeySucceededEvent:" + data);
	}
	
	// This event is sent when a cloud data Update operation has failed with some error.
	void updateCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log("updateCloudDataForKeyFailedEvent: " + error);
	}
	
	// This event is sent when a cloud data update operation has succeeded.
	void updateCloudDataForKeySucceededEvent( int key, string data )
	{
		Debug.Log("updateCloudDataForKeySucceededEvent: " + data);
	}

	// This event is sent when a cloud data cleaning operation has failed with some error.
	void clearCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log("clearCloudDataForKeyFailedEvent: " + error);
	}
	
	// This event is sent when a cloud data cleaning operation has succeeded.
	void clearCloudDataForKeySucceededEvent( string param )
	{
		Debug.Log("clearCloudDataForKeySucceededEvent: " + param);
	}
	
	// This event is sent when a cloud data delete operation has failed with some error.
	void deleteCloudDataForKeyFailedEvent( string error )
	{
		Debug.Log("deleteCloudDataForKeyFailedEvent: " + error);
	}

	// This event is sent when a cloud data delete operation has succeeded.
	void deleteCloudDataForKeySucceededEvent( string param )
	{
		Debug.Log("deleteCloudDataForKeySucceededEvent: " + param);
	}




	// Achievements accessors

	// If an unlockAchievement call fails this event is sent. It includes the id of the
	// achievement that failed to be unlocked and the error string.
	void unlockAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log("unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
	}
	
	// If an unlockAchievement call succeeds this event is sent. It includes the id of the
	// achievement that was unlocked and a flag stating if the achievement was newly unlocked.
	void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log("unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
	}




	// If an incrementAchievement call fails this event is sent. It includes the id of the
	// achievement that failed to be incremented and the error string.
	void incrementAchievementFailedEvent( string achievementId, string error)
	{
		Debug.Log("incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
	}
	
	// If an incrementAchievement call succeeds this event is sent. It includes the id of the
	// achievement that was incremented and a flag stating if the achievement was unlocked.
	void incrementAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log("incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
	}




	// If a revealAchievement call fails this event is sent. It includes the id of the
	// achievement that failed to be revealed and the error string.
	void revealAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log("revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
	}
	
	// If a revealAchievement call succeeds this event is sent. It includes the id of the
	// achievement that was revealed.
	void revealAchievementSucceededEvent( string achievementId )
	{
		Debug.Log("revealAchievementSucceededEvent: " + achievementId);
	}

	// Leaderboards accessors

	// If a submitScore call fails this event is sent. It includes the leaderboard
	// id and error string.
	void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log("submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
	}

	// If a submitScore call succeeds this event is sent. It includes the leaderboard
	// id and a scoreReport Dictionary that contains all the information about the score, player status and next challenge score.
	// Link to the API: https://developers.google.com/games/services/android/leaderboardsSubmitting
	void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		Debug.Log("submitScoreSucceededEvent");
		Prime31.Utils.logObject(scoreReport);
	}

	// If a loadScoresForLeaderboard call fails this event is sent. Includes the id of the
	// leaderboard of the failure and the error string.
	void loadScoresFailedEvent( string leaderboardId, string error )
	{
		Debug.Log("loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
	}
	
	// If a loadScoresForLeaderboard call succeeds this event is sent. Contains a list
	// of scores. Check out the API for more details: https://developers.google.com/games/services/android/leaderboardsLoading
	void loadScoresSucceededEvent( List<GPGScore> scores )
	{
		Debug.Log("loadScoresSucceededEvent");
		Prime31.Utils.logObject(scores);
	}
}

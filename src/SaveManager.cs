/*
 * Wraps PlayerPrefs in static accessors, where the generic ones log the key and every write is
 * followed by PlayerPrefs.Save. Fixed keys hold a play counter, a review flag, a check-in date
 * string and per-tutorial played flags.
 */
using UnityEngine;

public class SaveManager
{
	public static void	DeleteAll()
	{
		LogManager.Log(LogLevel.normal, "SaveManager DeleteAll");
		
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	public static void	DeleteKey(string strKey)
	{
		LogManager.Log(LogLevel.normal, "SaveManager DeleteKey strKey = " + strKey);
		
		PlayerPrefs.DeleteKey(strKey);
		PlayerPrefs.Save();
	}

	public static string	GetString(string strKey)
	{
		LogManager.Log(LogLevel.normal, "SaveManager GetString strKey = " + strKey);
		
		// PlayerPrefs returns an empty string when the key is missing.
		return PlayerPrefs.GetString(strKey);
	}

	public static void	SetString(string strKey, string strValue)
	{
		LogManager.Log(LogLevel.normal, "SaveManager SetString strKey = " + strKey);
		
		PlayerPrefs.SetString(strKey, strValue);
		PlayerPrefs.Save();
	}
	
	public static float	GetFloat(string strKey)
	{
		LogManager.Log(LogLevel.normal, "SaveManager GetFloat strKey = " + strKey);
		
		return PlayerPrefs.GetFloat(strKey);
	}
	
	public static void	SetFloat(string strKey, float fValue)
	{
		LogManager.Log(LogLevel.normal, "SaveManager SetFloat strKey = " + strKey);
		
		PlayerPrefs.SetFloat(strKey, fValue);
		PlayerPrefs.Save();
	}
	
	public static int	GetInt(string strKey)
	{
		LogManager.Log(LogLevel.normal, "SaveManager GetInt strKey = " + strKey);
		
		// A missing key reads as 0; the overload below lets the caller pick another default.
		return PlayerPrefs.GetInt(strKey);
	}
	public static int	GetInt(string strKey, int defaultValue)
	{
		LogManager.Log(LogLevel.normal, "SaveManager GetInt strKey = " + strKey);
		
		return PlayerPrefs.GetInt(strKey, defaultValue);
	}
	
	public static void	SetInt(string strKey, int nValue)
	{
		LogManager.Log(LogLevel.normal, "SaveManager SetInt strKey = " + strKey);
		
		PlayerPrefs.SetInt(strKey, nValue);
		PlayerPrefs.Save();
	}

	public static void	AddGamePlayCount()
	{
		const string strKey = "PlayCount";
		// A missing count starts at 0, so the first call stores 1.
		int nValue = 1 + PlayerPrefs.GetInt(strKey, 0);
		
		PlayerPrefs.SetInt(strKey, nValue);
		LogManager.Log(LogLevel.normal, "SaveManager AddGamePlayCount = " + nValue);
		PlayerPrefs.Save();
	}
	
	public static int	GetGamePlayCount()
	{
		return PlayerPrefs.GetInt("PlayCount");
	}
	
	public static bool	IsReviewWrite()
	{
		// Only the key's presence matters; the stored value is not read here.
		return PlayerPrefs.HasKey("ReviewWrite");
	}
	
	public static void	SetReviewWrite()
	{
		PlayerPrefs.SetString("ReviewWrite", "TRUE");
		PlayerPrefs.Save();
	}
	
	public static string	GetCheckInDate()
	{
		// Empty when no date has been saved; the format is whatever the caller stored.
		return PlayerPrefs.GetString("CheckInDate", string.Empty);
	}
	
	public static void	SetCheckInDate(string strDateTime)
	{
		PlayerPrefs.SetString("CheckInDate", strDateTime);
		PlayerPrefs.Save();
	}

	private static string	GetIsTutorialPlayedKey(TutorialType tutorialType)
	{
		// The key is built from the enum name, so renaming a member loses that tutorial's saved
		// flag.
		return string.Format("IsTutorialPlayed_{0}", tutorialType.ToString());
	}

	public static void	SaveIsTutorialPlayed(TutorialType tutorialType, bool isTutorialPlayed)
	{
		string key = GetIsTutorialPlayedKey(tutorialType);
		int value = (isTutorialPlayed ? 1 : 0);

		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
	
	public static bool	LoadIsTutorialPlayed(TutorialType tutorialType)
	{
		string key = GetIsTutorialPlayedKey(tutorialType);
		int value = PlayerPrefs.GetInt(key, 0);
		
		// Stored as 1 or 0; a missing key, or any int other than 1, reads as false.
		return (1 == value ? true : false);
	}
}

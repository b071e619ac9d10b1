/*
 * Maps the language code reported by AndroidMng to one of seven language names and gives it to
 * Localization when the object starts. It also keeps itself alive across scene loads as a static
 * instance. Codes it does not know fall back to the device's system language if that is one of the
 * same seven names, and to English otherwise.
 */
using UnityEngine;

public class LanguageSettings : MonoBehaviour
{
    #region Attribution
    public enum Languages
    {
        Default = 0,
        English,
        French,
        Italian,
        German,
        Spanish,
        Russian,
        Portuguese
    }

    public Languages CurrentLanguage;

    private static LanguageSettings _instance = null;
    /// <summary>
    /// Null until Start has run on some instance; the last instance to start is the one returned.
    /// </summary>
    public static LanguageSettings Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// For example, code "de" returns "German". An unknown code such as "ja" returns "French" when
    /// the system language is French, and "English" when it is Japanese.
    /// </summary>
    public string getLanguage()
    {
        string lang = AndroidMng.Instance().LanguageCode;

        switch (lang)
        {
            case "en":
                return "English";
            case "fr":
                return "French";
            case "it":
                return "Italian";
            case "de":
                return "German";
            case "pt":
                return "Portuguese";
            case "ru":
                return "Russian";
            case "es":
                return "Spanish";
            default:
                // 정의되지않은 언어 - 기기 언어 검색
                if (Application.systemLanguage.ToString() == "English"
                || Application.systemLanguage.ToString() == "French"
                || Application.systemLanguage.ToString() == "Italian"
                || Application.systemLanguage.ToString() == "German"
                || Application.systemLanguage.ToString() == "Portuguese"
                || Application.systemLanguage.ToString() == "Russian"
                || Application.systemLanguage.ToString() == "Spanish")
                {
                    return Application.systemLanguage.ToString();
                }
                else
                {
                    return "English";
                }
        }
    }

    void Start()
    {
        // A second instance only logs an error; it still replaces the stored instance below.
        if (_instance != null)
        {
            Debug.LogError("Double instantiation of LanguageSettings singleton.");
        }

        DontDestroyOnLoad(this);
        _instance = this;

        // Requires Localization.instance to exist already, since it is dereferenced here.
        Localization.instance.currentLanguage = getLanguage();
    }

    void Destroy()
    {
        Debug.Log("Destroying LanguageSettings singleton.");
    }
}
#endregion

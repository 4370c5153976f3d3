using UnityEngine;
using System.Collections.Generic;

public static class ServiceUtils {

    static string saved_locale_alias = null;
    static Dictionary<SystemLanguage, string[]> locale_alias;



    static ServiceUtils()
    {
       locale_alias = new Dictionary<SystemLanguage, string[]>();
        locale_alias.Add(SystemLanguage.Arabic, new string[]{ "ar", "bh", "ar-bh" });
        locale_alias.Add(SystemLanguage.Czech, new string[]{ "cs", "cz", "cs-cz" });
        locale_alias.Add(SystemLanguage.Danish, new string[]{ "da", "dk", "da-dk" });
        locale_alias.Add(SystemLanguage.Dutch, new string[]{ "nl", "nl", "nl-nl" });
        locale_alias.Add(SystemLanguage.English, new string[]{ "en", "uk", "en-gb" });
        locale_alias.Add(SystemLanguage.Finnish, new string[]{ "fi", "fi", "fi-fi" });
        locale_alias.Add(SystemLanguage.French, new string[]{ "fr", "fr", "fr-fr" });
        locale_alias.Add(SystemLanguage.German, new string[]{ "de", "de", "de-de" });
        locale_alias.Add(SystemLanguage.Greek, new string[]{ "el", "gr", "el-gr" });
        locale_alias.Add(SystemLanguage.Italian, new string[]{ "it", "it", "it-it" });
        locale_alias.Add(SystemLanguage.Norwegian, new string[]{ "no", "no", "no-no" });
        locale_alias.Add(SystemLanguage.Polish, new string[]{ "pl", "pl", "pl-pl" });
        locale_alias.Add(SystemLanguage.Portuguese, new string[]{ "pt", "pt", "pt-pt" });
        locale_alias.Add(SystemLanguage.Romanian, new string[]{ "ro", "ro", "ro-ro" });
        locale_alias.Add(SystemLanguage.Russian, new string[]{ "ru", "ru", "ru-ru" });
        locale_alias.Add(SystemLanguage.Spanish, new string[]{ "es", "es", "es-es" });
        locale_alias.Add(SystemLanguage.Swedish, new string[]{ "sv", "se", "sv-se" });
        locale_alias.Add(SystemLanguage.Turkish, new string[]{ "tr", "tr", "tr-tr" });
        locale_alias.Add(SystemLanguage.Ukrainian, new string[]{ "ru", "ru", "ru-ru" });
    }

    public static string GetCurrentLocale() {

        if (ServiceUtils.saved_locale_alias == null)
        {
            int idx = PrimarySettings.supported_languages.FindIndex(X => X.Equals(Application.systemLanguage));
            if (idx >= 0 && locale_alias.ContainsKey(PrimarySettings.supported_languages[idx]))
                saved_locale_alias = locale_alias[PrimarySettings.supported_languages[idx]][GetPlatform()];
            else
                saved_locale_alias = locale_alias[SystemLanguage.English][GetPlatform()];

            if (PromoModule.debug)
                Debug.Log("Detected platform - " + GetPlatformName() + "\nDetected locale - " + saved_locale_alias);
        }
        return saved_locale_alias;
    }

    static int platform_override = -1;
    public static void OverridePlatform(int target = -1) { platform_override = target; saved_locale_alias = null; }

    public static int GetPlatform() {

        int retVal = 0;
        #if PLATFORM_ANDROID
            retVal = 0;
        #elif PLATFORM_IOS
            retVal = 1;
        #elif PLATFORM_WP
            retVal = 2;
        #else
            retVal = 0;
        #endif

        return platform_override < 0 ? retVal : platform_override;
    }

    public static string GetPlatformName() {
        string platform_alias = string.Empty;
        switch (GetPlatform()){
            case 0: platform_alias = "Android"; break;
            case 1: platform_alias = "IOS"; break;
            case 2: platform_alias = "WP"; break;
        }
        return platform_alias;
    }

    public static string GetAppBundle()
    {
        #if PLATFORM_ANDROID

        return Application.bundleIdentifier;

        #elif PLATFORM_IOS

        return Application.bundleIdentifier;

        #else
        return Application.bundleIdentifier;
        #endif
    }

    public static bool IsAppAllowed(string bundleID)
    {
        return !IsAppInstalled(bundleID) && !GetAppBundle().Equals(bundleID);
    }

    public static bool IsAppInstalled(string bundleID)
    {
        #if PLATFORM_ANDROID

        var ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        var manager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject intent = null;
        
        try{
            intent = manager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception){};

        if(PromoModule.debug)
            Debug.Log(bundleID + " installed = " + (intent != null));
        
        return intent != null;

        #else

        return true;
        #endif
    }
    
    public static Sprite TextureToSprite(Texture2D texture) {
        if (texture != null)
            return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        
        return null;
    }
}

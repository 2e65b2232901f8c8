/*
 * Stores player progress and settings in PlayerPrefs through static methods, with each setter
 * saving to disk at once. Every getter passes a default, so a missing key reads as that default
 * without being written; InitializeData writes the coin, hint and point keys and the first ten
 * level keys only where absent. Numbers and flags are stored as ints, the nickname and last
 * notification time as strings, and the Update methods read, add and write back.
 */
using UnityEngine;

public class PlayerPrefsManager 
{
	const string KEY_NAME = "Player Name";
    const string KEY_COINS = "Coins";
    const string KEY_HINTS = "Hints";
    const string KEY_POINTS = "Points";
    const string KEY_MUSIC = "Music";
    const string KEY_FIRST_LAUNCH = "FirstLaunch";
    const string KEY_TUTORIAL_PLAYED = "TutorialComplete";
    /// <summary>
    /// Level keys are built by appending the number, so level 3 uses "Level3" for playable and
    /// "LevelSolved3" for solved.
    /// </summary>
    const string KEY_LEVEL_NAME = "Level";
    const string KEY_PRO_PLAYER = "NoHintNoETime";
    const string KEY_FREE_COIN_FBLIKE = "FbLike";
    const string KEY_FREE_COIN_SHARE = "RateUs";
    const string KEY_AUTO_LOGIN = "AutoLogin";
    const string KEY_FREE_COIN_VIDEO = "WatchVideo";
    const string KEY_LAST_NOTIFICATION = "DailyReward";
    const string KEY_HINT_USED = "HintUsed";


    //Default External Data
    const string DEFAULT_NAME = "";
    /// <summary>
    /// These serve both as first-run seeds and as read fallbacks, so GetCoins returns 500 even
    /// before InitializeData has run.
    /// </summary>
    const int DEFAULT_COINS = 500;
    const int DEFAULT_HINTS = 10;
    const int DEFAULT_POINTS = 0;
    /// <summary>
    /// Music defaults to on (1), while the other flags default to 0.
    /// </summary>
    const int DEFAULT_MUSIC_STATUS = 1;
    const int DEFAULT_FIRST_LAUNCH = 0;
    const int DEFAULT_TUTORIAL_PLAYED = 0;
    const int DEFAULT_LEVEL_STATUS = 0;
    const int DEFAULT_PRO_RANK = 0;
    const int DEFAULT_FBLIKE_STATUS = 0;
    const int DEFAULT_SHARE_STATUS = 0;
    const int DEFAULT_AUTO_LOGIN = 0;
    const int DEFAULT_VIDEO_STATUS = 0;
    const int DEFAULT_HINT_USED = 0;
    const string DEFAULT_NOTIFICATION_TIME = "";


    //    ----------------------- Internal Set Data -------------------
    //  Method for setting string
    static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        // Saving after every write keeps each change on disk at once, at the cost of a disk write
        // per call.
        PlayerPrefs.Save();
    }

    static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    //  Method for setting int
    static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);

        PlayerPrefs.Save();
    }

    static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void InitializeData()
    {
        if (!PlayerPrefs.HasKey(KEY_COINS))
        {
            SetCoins(DEFAULT_COINS);
        }

        if (!PlayerPrefs.HasKey(KEY_HINTS))
        {
            SetHints(DEFAULT_HINTS);
        }

        if (!PlayerPrefs.HasKey(KEY_POINTS))
        {
            SetPoints(DEFAULT_POINTS);
        }

        // Only levels 1 to 10 are seeded; higher numbers still read as locked and unsolved through
        // the default 0.
        for (int i = 1; i <= 10; i++)
        {
            if (!PlayerPrefs.HasKey(KEY_LEVEL_NAME + i))
            {
                SetLevelStatus(i, DEFAULT_LEVEL_STATUS);
            }

            if (!PlayerPrefs.HasKey("LevelSolved" + i))
            {
                SetLevelSolved(i, DEFAULT_LEVEL_STATUS);
            }
        }

        // Runs on every call after the loop, so level 1 is always made playable, whatever its key
        // held before.
        SetLevelStatus(1, 1);
    }

    //    ----------------------- External Set Data -------------------
    public static void SetNickName(string value)
    {
        SetString(KEY_NAME, value);
    }

    public static void SetCoins(int value)
    {
        SetInt(KEY_COINS, value);
    }


    public static void SetHints(int value)
    {
        SetInt(KEY_HINTS, value);
    }


    public static void SetPoints(int value)
    {
        SetInt(KEY_POINTS, value);
    }

    public static void SetMusicStatus(bool value)
    {
        SetInt(KEY_MUSIC, value ? 1 : 0);
    }

    public static void SetFirstLaunch(bool value)
    {
        SetInt(KEY_FIRST_LAUNCH, value ? 1 : 0);
    }

    public static void SetTutorialPlayed(int value)
    {
        SetInt(KEY_TUTORIAL_PLAYED, value);
    }

    public static void SetLevelStatus(int levelNumber, int status = 1)
    {
        SetInt(KEY_LEVEL_NAME + levelNumber, status);
    }

    public static void SetLevelSolved(int levelNumber, int status = 1)
    {
        SetInt("LevelSolved" + levelNumber, status);
    }

    public static void SetFbLikeStatus()
    {
        SetInt(KEY_FREE_COIN_FBLIKE, 1);
    }

    public static void SetShareStatus()
    {
        SetInt(KEY_FREE_COIN_SHARE, 1);
    }

    public static void SetVideoWatched()
    {
        SetInt(KEY_FREE_COIN_VIDEO, 1);
    }

    public static void SetAutoLogin()
    {
        SetInt(KEY_AUTO_LOGIN, 1);
    }

    public static void SetNotificatinTime()
    {
        SetString(KEY_LAST_NOTIFICATION, System.DateTime.Now.ToString());
    }

    //    ------------------ External Get Data -------------------
    public static string GetNickName()
    {
        return GetString(KEY_NAME, DEFAULT_NAME);
    }

    public static int GetCoins()
    {
        return GetInt(KEY_COINS, DEFAULT_COINS);
    }

    public static int GetHints()
    {
        return GetInt(KEY_HINTS, DEFAULT_HINTS);
    }

    public static int GetPoints()
    {
        return GetInt(KEY_POINTS, DEFAULT_POINTS);
    }

    public static bool GetMusicStatus()
    {
        // Flags read with == 1 are true only for a stored 1, so a stored 2 reads false here but
        // true in the != 0 readers such as PlayerLikeUsOnFb.
        return (GetInt(KEY_MUSIC, DEFAULT_MUSIC_STATUS) == 1 ? true : false);
    }

    public static bool IsFirstLaunch()
    {
        return (GetInt(KEY_FIRST_LAUNCH, DEFAULT_FIRST_LAUNCH) == 1 ? true : false);
    }

    public static bool IsTutorialPlayed()
    {
        // SetTutorialPlayed takes an int, so only passing 1 makes this true.
        return (GetInt(KEY_TUTORIAL_PLAYED, DEFAULT_TUTORIAL_PLAYED) == 1 ? true : false);
    }

    public static bool IsLevelPlayable(int levelNumber)
    {
        return (GetInt(KEY_LEVEL_NAME + levelNumber, DEFAULT_LEVEL_STATUS) == 1 ? true : false);
    }

    public static bool IsLevelSolved(int levelNumber)
    {
        return (GetInt("LevelSolved" + levelNumber, DEFAULT_LEVEL_STATUS) == 1 ? true : false);
    }

    public static int GetProPlayerRank()
    {
        return GetInt(KEY_PRO_PLAYER, DEFAULT_PRO_RANK);
    }

    public static bool PlayerLikeUsOnFb()
    {
        return (GetInt(KEY_FREE_COIN_FBLIKE, DEFAULT_FBLIKE_STATUS) == 0 ? false : true);
    }

    public static bool PlayerShareUs()
    {
        return (GetInt(KEY_FREE_COIN_SHARE, DEFAULT_SHARE_STATUS) == 0 ? false : true);
    }


    public static bool IsVideoWatched()
    {
        return (GetInt(KEY_FREE_COIN_VIDEO, DEFAULT_VIDEO_STATUS) == 0 ? false : true);
    }

    public static bool IsNotificationSent()
    {
        System.DateTime lastTime;
        // A missing or unparsable value leaves lastTime at DateTime.MinValue, so the gap is huge
        // and the method returns false.
        System.DateTime.TryParse(GetString(KEY_LAST_NOTIFICATION, DEFAULT_NOTIFICATION_TIME), out lastTime);
        // True when the stored time is at most 24 hours old: 10 hours ago gives true, 25 hours ago
        // gives false. The time is written and parsed as local time in the current culture's
        // format.
        return (((System.DateTime.Now - lastTime).TotalHours > 24) ? false : true);
    }

    public static bool PlayerLoginBefore()
    {
        return (GetInt(KEY_AUTO_LOGIN, DEFAULT_AUTO_LOGIN) == 0 ? false : true);
    }


    public static int GetHintUsedCount()
    {
        return GetInt(KEY_HINT_USED, DEFAULT_HINT_USED);
    }
    //    -------------------------Update Data Manually-----------------

    public static void UpdateCoins(int value)
    {
        // Adds to the stored total, or to the default if none is stored: 500 coins and
        // UpdateCoins(-50) store 450. Negative values subtract with no floor at zero.
        SetInt(KEY_COINS, value + GetInt(KEY_COINS, DEFAULT_COINS));
    }

    public static void UpdateHints(int value)
    {
        SetInt(KEY_HINTS, value + GetInt(KEY_HINTS, DEFAULT_HINTS));
    }

    public static void UpdatePoints(int value)
    {
        SetInt(KEY_POINTS, value + GetInt(KEY_POINTS, DEFAULT_POINTS));
    }

    public static void UpdateProPlayerRank()
    {
        // Each call adds one to the stored count, which starts from 0.
        SetInt(KEY_PRO_PLAYER, GetProPlayerRank() + 1);
    }

    public static void UpdateHintUsed()
    {
        SetInt(KEY_HINT_USED, GetHintUsedCount() + 1);
    }
}

using UnityEngine;

/// <summary>
/// Static wrapper over Play Game Services sign-in, leaderboard and achievements.
/// </summary>
public class PlayGameServiceManager 
{
    //  Init
    public static void Init()
    {
        // Debug logging is switched on for every build.
        PlayGameServices.enableDebugLog(true);
    }

    public static void Authenticate()
    {
        PlayGameServices.authenticate();
    }

    public static void Authenticate(System.Action<string> callback)
    {
        // Starts sign-in only when the player is not already signed in.
        if (!IsLoggedIn())
        {
            PlayGameServices.authenticate();
        }
    }

    //	Verify user
    public static bool IsLoggedIn()
    {
        return PlayGameServices.isSignedIn();
    }

    //  SignOut
    public static void SignOut()
    {
        PlayGameServices.signOut();
    }

    //  All these methods are for leaderboard and achievements!            
    // There is a plugin present on AssetStore that need to be installed to use leaderboard (PlayGameServices)
    // To connect asset to developer console , follow this link for more info
    //https://developers.google.com/games/services/quickstart

    //  LeaderBoard
    public static void SubmitScore(int score)
    {
        PlayGameServices.submitScore(Constants.LEADERBOARD_ID, score);
    }

    //  show LeaderBoard
    public static void ShowLeaderboard()
    {
        PlayGameServices.showLeaderboard(Constants.LEADERBOARD_ID);
    }

    //  show Achievements
    public static void ShowAchievement()
    {
        PlayGameServices.showAchievements();
    }

    //Call this method every time you want a user to get an achievement
    public static void UnlockAcievement(string achievementId)
    {
        // The true flag asks the plugin to show its unlock notification.
        PlayGameServices.unlockAchievement(achievementId, true);
    } 
}

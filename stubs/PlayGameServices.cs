// Stand-in for the sign-in and leaderboard service (PlayGameServices): nobody is signed in until
// a test calls SignIn, which reports the player as the service would.
using System;

public static class PlayGameServices
{
    static bool _signedIn;
    public static event Action<string> playerSignedInEvent;

    public static bool isSignedIn() { return _signedIn; }

    public static void SignIn(string playerName)
    {
        _signedIn = true;
        if (playerSignedInEvent != null) playerSignedInEvent(playerName);
    }

    public static void submitScore(string leaderboardId, long score) { }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { }
}

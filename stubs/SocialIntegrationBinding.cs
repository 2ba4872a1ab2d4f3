// Stand-in for the device binding (SocialIntegrationBinding): the device language comes from the
// machine's locale (LANG), and wall posts are written to the console.
using System;

public static class SocialIntegrationBinding
{
    public static string GetDeviceLanguage()
    {
        var lang = Environment.GetEnvironmentVariable("LANG") ?? "";
        return lang.Length >= 2 ? lang.Substring(0, 2) : "en";
    }

    public static void FaceBookWallPost(string message) { Console.WriteLine("[device] Facebook post: " + message); }
    public static void TwitterWallPost(string message) { Console.WriteLine("[device] Twitter post: " + message); }
}

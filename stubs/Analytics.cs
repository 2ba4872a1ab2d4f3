// Stand-in for the analytics plug-ins (FlurryAgent, GoogleAnalytics): sessions are only written
// to the console.
using System;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();
    /// <summary>
    /// The API key is ignored; the Flurry SDK starts its session under that key.
    /// </summary>
    public void onStartSession(string apiKey) { Console.WriteLine("[analytics] Flurry session started"); }
    public void onEndSession() { Console.WriteLine("[analytics] Flurry session ended"); }
    public void setReportLocation(bool reportLocation) { }
    public void setLogEnabled(bool enabled) { }
}

public static class GoogleAnalytics
{
    public enum LogLevel { ERROR }
    public static void Init(string trackingId, LogLevel level, int dispatchPeriod) { }
    public static void StartSession() { Console.WriteLine("[analytics] GA session started"); }
    public static void StopSession() { Console.WriteLine("[analytics] GA session stopped"); }
}

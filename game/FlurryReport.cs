/*
 * Starts Flurry and Google Analytics sessions from a component kept alive across scene loads,
 * pauses and resumes the Analytics session with the app, and ends both sessions on quit.
 */
using UnityEngine;

public class FlurryReport : MonoBehaviour
{
	public void  Awake()
	{
		GoogleAnalytics.Init("YOUR_GA_TRACKING_ID", GoogleAnalytics.LogLevel.ERROR, 30);
		DontDestroyOnLoad(gameObject);
	}
	
	public void Start()
	{
		FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
		FlurryAgent.Instance.setReportLocation(true);
		FlurryAgent.Instance.setLogEnabled(true);
		
		GoogleAnalytics.StartSession();
	}
	
	public void OnApplicationQuit () 
	{
		FlurryAgent.Instance.onEndSession();
		GoogleAnalytics.StopSession();
	}

	public void OnApplicationPause ( bool pause )
	{
		// Only the Analytics session follows the pause state; the Flurry session keeps running.
		if ( pause ) 
		{
			GoogleAnalytics.StopSession();
		}
		else
		{
			GoogleAnalytics.StartSession();
		}
	}
}

// Stands in for the Google Analytics v4 plugin component: sessions and screens are printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession()
	{
		Debug.Log("GoogleAnalytics StartSession");
	}

	public void LogScreen(string title)
	{
		Debug.Log("GoogleAnalytics LogScreen " + title);
	}
}

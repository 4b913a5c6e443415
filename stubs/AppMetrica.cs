// Stands in for the AppMetrica analytics SDK: each reported event is printed.
using System.Collections;
using UnityEngine;

/// <summary>
/// Sends nothing to AppMetrica; nested parameter tables print as braced lists.
/// </summary>
public class AppMetrica
{
	public static readonly AppMetrica Instance = new AppMetrica();

	public void ReportEvent(string message)
	{
		Debug.Log("AppMetrica " + message);
	}

	public void ReportEvent(string message, Hashtable parameters)
	{
		Debug.Log("AppMetrica " + message + " " + Text(parameters));
	}

	static string Text(object o)
	{
		Hashtable h = o as Hashtable;
		if (h == null) return "" + o;
		string s = "";
		foreach (DictionaryEntry e in h)
			s += (s == "" ? "" : ", ") + e.Key + ": " + Text(e.Value);
		return "{" + s + "}";
	}
}

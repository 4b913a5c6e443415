/*
 * Static helpers send analytics events to AppMetrica and nest the extra parameters into
 * Hashtables; instance is a lazily created singleton.
 */
using System.Collections;
using UnityEngine;

public class MyAppMetrica
{
    private static MyAppMetrica _instance;
    public static MyAppMetrica instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MyAppMetrica();
            }
            return _instance;
        }
    }

    public static void LogEvent(string eventCategory)
    {
        AppMetrica.Instance.ReportEvent(eventCategory);
    }

    /// <summary>
    /// Builds a two-level map. For example, (Banner, Interstitial, Menu, Shown) sends event Banner
    /// with {Interstitial: {Menu: Shown}}. Hashtable.Add throws on a null action or label.
    /// </summary>
    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, string eventSubLabel)
    {
        Hashtable LabelAndSubLabel = new Hashtable();
        LabelAndSubLabel.Add(eventLabel, eventSubLabel);
        Hashtable ActionAndLabel = new Hashtable();
        ActionAndLabel.Add(eventAction, LabelAndSubLabel);
        AppMetrica.Instance.ReportEvent(eventCategory, ActionAndLabel);
    }

    public static void LogEvent(string eventCategory, string eventAction, string eventLabel)
    {
        Hashtable ActionAndLabel = new Hashtable();
        ActionAndLabel.Add(eventAction, eventLabel);
        AppMetrica.Instance.ReportEvent(eventCategory, ActionAndLabel);
    }
}

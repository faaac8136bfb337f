// Stand-in for the Google Analytics for Unity plugin (GoogleAnalyticsV4): no network; each hit is
// kept in hits and printed.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static readonly List<string> hits = new List<string>();

    public void LogScreen(string title) => Hit("screen " + title);

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Hit("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);

    static void Hit(string hit)
    {
        hits.Add(hit);
        Debug.Log("analytics " + hit);
    }
}

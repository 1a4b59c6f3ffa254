// Stand-in for the Google Analytics plug-in (not the plug-in itself): nothing is sent anywhere;
// each call is logged.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("[Analytics] " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
    }
    public void LogScreen(string title) { Debug.Log("[Analytics] screen " + title); }
    public void StopSession() { Debug.Log("[Analytics] session stopped"); }
}

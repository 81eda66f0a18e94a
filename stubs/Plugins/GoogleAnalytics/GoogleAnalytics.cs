// Stand-in for the Google Analytics V3/V4 plug-ins: nothing is sent; the events logged are kept in a list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The V3 tracker component; the scripts only hold a reference to it.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour
{
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public class EventHit
    {
        public string category;
        public string action;
        public string label;
        public long value;
    }

    /// <summary>
    /// The tracker of the scene, set when it wakes.
    /// </summary>
    public static GoogleAnalyticsV4 instance;

    /// <summary>
    /// Every event logged, in order.
    /// </summary>
    public static List<EventHit> hits = new List<EventHit>();

    void Awake()
    {
        instance = this;
    }

    public static GoogleAnalyticsV4 getInstance()
    {
        return instance;
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        EventHit hit = new EventHit();
        hit.category = eventCategory;
        hit.action = eventAction;
        hit.label = eventLabel;
        hit.value = value;
        hits.Add(hit);
    }
}

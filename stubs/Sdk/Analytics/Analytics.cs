// Stand-in for the analytics, attribution and push SDKs (GameAnalytics, GoogleAnalyticsV4, AppsFlyer, OneSignal):
// nothing is sent; each call writes one log line.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) { Debug.Log("GameAnalytics: " + eventName); }

        public static void NewDesignEvent(string eventName, float eventValue) { Debug.Log("GameAnalytics: " + eventName + " " + eventValue); }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId,
            string cartType, string receipt, string signature)
        {
            Debug.Log("GameAnalytics business: " + itemId + " " + amount + " " + currency);
        }
    }
}

namespace GameAnalyticsSDK.Events
{
    public static class GA_Design
    {
        public static void NewEvent(string eventName) { Debug.Log("GA_Design: " + eventName); }

        public static void NewEvent(string eventName, float eventValue) { Debug.Log("GA_Design: " + eventName + " " + eventValue); }
    }
}

public class EventHitBuilder
{
    string category, action, label;
    long value;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
    public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }

    public override string ToString() { return category + "/" + action + "/" + label + "/" + value; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    // The app version; the game parses it as a float.
    public string bundleVersion;

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
    {
        Debug.Log("GoogleAnalytics event: " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
    }

    public void LogEvent(EventHitBuilder builder) { Debug.Log("GoogleAnalytics event: " + builder); }

    public void LogScreen(string title) { Debug.Log("GoogleAnalytics screen: " + title); }

    /// <summary>
    /// isFatal is dropped here, while Google Analytics records the flag with the exception hit.
    /// </summary>
    public void LogException(string exceptionDescription, bool isFatal) { Debug.Log("GoogleAnalytics exception: " + exceptionDescription); }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        Debug.Log("GoogleAnalytics transaction: " + transID + " " + revenue + " " + currencyCode);
    }
}

public static class AppsFlyer
{
    public static void setCurrencyCode(string currencyCode) { Debug.Log("AppsFlyer currency: " + currencyCode); }

    public static void trackEvent(string eventName, string eventValue) { Debug.Log("AppsFlyer: " + eventName + " " + eventValue); }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { Debug.Log("AppsFlyer: " + eventName); }
}

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    /// <summary>
    /// The app id and project number go unused and the delegate is never called. OneSignal
    /// registers the device and calls the delegate for each notification it receives.
    /// </summary>
    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
    {
        Debug.Log("OneSignal: init");
    }
}

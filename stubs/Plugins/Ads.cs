// Stand-ins for the ad, analytics, notification and web view plugins (services that can't be had here): each call
// is recorded where the example and the tests can read it; no ad is shown and nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>Stand-in for the Prime31 GUI base class: a MonoBehaviour and no more.</summary>
	public class MonoBehaviourGUI : MonoBehaviour { }
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static int cached;
		public static void cacheInterstitial(CBLocation location) { cached++; }
	}
}

public static class Appodeal
{
	public const int INTERSTITIAL = 3;
	public static List<string> calls = new List<string>();
	public static void initialize(string appKey, int adTypes) { calls.Add("initialize " + adTypes); }
	/// <summary>No ad is shown.</summary>
	public static void show(int adTypes) { calls.Add("show " + adTypes); }
}

public class Analytics : MonoBehaviour
{
	public static Analytics Instance;
	public static AnalyticsTracker gua = new AnalyticsTracker();
	void Awake() { Instance = this; }
}

public class AnalyticsTracker
{
	/// <summary>Each hit as "category/action/label".</summary>
	public List<string> hits = new List<string>();
	public void sendEventHit(string eventCategory, string eventAction, string eventLabel, int eventValue) { hits.Add(eventCategory + "/" + eventAction + "/" + eventLabel); }
}

public class PushNotificationsAndroid
{
	public static List<string> scheduled = new List<string>();
	public void scheduleLocalNotification(string message, int seconds) { scheduled.Add(seconds + " " + message); }
}

/// <summary>Stand-in for the native web view: its url, margins and visibility are kept, nothing is shown.</summary>
public class WebViewObject : MonoBehaviour
{
	public string url;
	public int[] margins = new int[4];
	public bool visibility;
	public void LoadURL(string url) { this.url = url; }
	public void SetMargins(int left, int top, int right, int bottom) { margins = new[] { left, top, right, bottom }; }
	public void SetVisibility(bool v) { visibility = v; }
}

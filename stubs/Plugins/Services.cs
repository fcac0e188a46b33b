// Stand-in for the analytics, install-tracking and rotation-lock plugins: their calls are logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	/// <summary>
	/// Each call only writes a log line; unlike the Google Analytics plugin, nothing is sent.
	/// </summary>
	static void Log(string text) { Debug.Log("[GA] " + text); }

	public void Initialize() { Log("Initialize"); }
	public void StartSession() { Log("StartSession"); }
	public void StopSession() { Log("StopSession"); }
	public void LogScreen(string title) { Log("Screen " + title); }
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) { Log(string.Format("Event {0}/{1}/{2}/{3}", eventCategory, eventAction, eventLabel, value)); }
	public void LogItem(string transID, string name, string sku, string category, double price, long quantity, string currencyCode = null) { Log(string.Format("Item {0} {1} {2} {3} {4}x{5} {6}", transID, name, sku, category, price, quantity, currencyCode)); }
	public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel) { Log(string.Format("Timing {0} {1} {2} {3}", timingCategory, timingInterval, timingName, timingLabel)); }
	public void LogException(string exceptionDescription, bool isFatal) { Log("Exception " + exceptionDescription + (isFatal ? " (fatal)" : "")); }
	public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode = null) { Log(string.Format("Transaction {0} {1} {2} {3} {4} {5}", transID, affiliation, revenue, tax, shipping, currencyCode)); }
}

public class IgaworksUnityPluginAOS
{
	static void Log(string text) { Debug.Log("[Igaworks] " + text); }

	public static void InitPlugin() { Log("InitPlugin"); }

	public static class Common
	{
		public static void startApplication() { Log("startApplication"); }
		public static void startSession() { Log("startSession"); }
		public static void endSession() { Log("endSession"); }
		public static void setUserId(string userId) { Log("setUserId " + userId); }
	}

	public static class Adbrix
	{
		public static void firstTimeExperience(string activityName, string param = null) { Log("firstTimeExperience " + activityName + " " + param); }
		public static void retention(string activityName, string param = null) { Log("retention " + activityName + " " + param); }
		public static void buy(string activityName, string param = null) { Log("buy " + activityName + " " + param); }
	}
}

// The device's autorotate setting (1 on, 0 off).
public static class AndroidRotationLockUtil
{
	/// <summary>
	/// Starts at 0 whatever the device says, and changes only through the two setters below; the
	/// device's own setting is never read or written.
	/// </summary>
	static int _autorotate;

	public static int GetAutorotateSetting() { return _autorotate; }
	public static void SetAutorotateOn() { _autorotate = 1; }
	public static void SetAutorotateOff() { _autorotate = 0; }
}

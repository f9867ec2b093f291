// Stand-in for the Google Analytics for Unity plugin: a component that sends nothing.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) {}
	public void LogEvent(string category, string action, string label, long value) {}
}

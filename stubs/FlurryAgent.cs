// Stand-in for the analytics SDK: events are written as log lines.
using UnityEngine;

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void logEvent(string eventName) {
		Debug.Log("flurry: logEvent " + eventName);
	}
}

// Stand-in for the Flurry analytics plug-in: logEvent writes the event to the log.
public class FlurryAndroid {
	public static void logEvent(string eventName) {
		UnityEngine.Debug.Log("Flurry event: " + eventName);
	}
}

// Stands in for the Umeng analytics wrapper UmengManager: each call only writes the event to the log.
using UnityEngine;

public static class UmengManager
{
	public static void Event(string eventId) { Debug.Log("Umeng event " + eventId); }
	public static void Event(string eventId, string label) { Debug.Log("Umeng event " + eventId + " " + label); }
}

using UnityEngine;
using System.Collections;

public static class DalrilinAnalytics {
	/// <summary>
	/// Posts the event with the stored DalrilinID; runs on Dalrilin.instance so a scene change does not
	/// stop it, and a failed post changes nothing.
	/// </summary>
	public static void Log(string name) {
		Dalrilin.instance.StartCoroutine(Post(name));
	}

	static IEnumerator Post(string name) {
		DalrilinNet.Request req = new DalrilinNet.Request();
		req.Add("id", DalrilinPrefs.S["DalrilinID"]);
		req.Add("event", name);
		yield return req.Post("log");
	}
}

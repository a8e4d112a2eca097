using UnityEngine;

public class SquirrelWave : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		float totalAngle = 20f;
		// Sweeps between 0 and -20 degrees at 60 deg/s, giving a full back-and-forth every 2/3 s.
		// Real time keeps it moving whatever the time scale.
		transform.localRotation = Quaternion.Euler(0f, 0f, -Mathf.PingPong(Time.realtimeSinceStartup * totalAngle * 3f, totalAngle));
	}
}

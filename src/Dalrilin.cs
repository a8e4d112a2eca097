using UnityEngine;

/// <summary>
/// Boot scene's object, kept across scenes, that runs the library's coroutines so they outlive any
/// scene.
/// </summary>
public class Dalrilin : MonoBehaviour {
	public static Dalrilin instance;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

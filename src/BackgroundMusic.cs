using UnityEngine;

/// <summary>
/// Boot scene's music, kept across scenes. Starts muted, with the UI audio, when the stored "Sound"
/// setting is 0, so the sound button's setting holds after a restart.
/// </summary>
public class BackgroundMusic : MonoBehaviour {
	public static BackgroundMusic Instance;

	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
		audio.mute = tk2dUIAudioManager.Instance.audio.mute = PlayerPrefs.GetInt("Sound", 1) == 0;
	}
}

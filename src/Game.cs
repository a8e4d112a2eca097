using UnityEngine;

public static class Game {
	/// <summary>
	/// Set by the menu's Play.
	/// </summary>
	public static bool ModeSelect;

	static GameConfig config;

	/// <summary>
	/// The loaded scene's GameConfig, looked up when first asked for, so it does not matter which of
	/// the scene's objects wakes first.
	/// </summary>
	public static GameConfig Config {
		get {
			if (!config) {
				config = (GameConfig)Object.FindObjectOfType(typeof(GameConfig));
			}
			return config;
		}
	}
}

/*
 * Indexers over PlayerPrefs: S for strings, B for booleans stored as 1 or 0, each write saved at
 * once. B reads true only for a stored 1; a missing key gives the default.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs by key, saved on each write.
/// </summary>
public static class DalrilinPrefs {
	public static readonly Strings S = new Strings();
	public static readonly Bools B = new Bools();

	public class Strings {
		public string this[string key] {
			get { return PlayerPrefs.GetString(key); }
			set { PlayerPrefs.SetString(key, value); PlayerPrefs.Save(); }
		}
	}

	public class Bools {
		public bool this[string key, bool defaultValue] {
			get { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
			set { PlayerPrefs.SetInt(key, value ? 1 : 0); PlayerPrefs.Save(); }
		}
	}
}

/*
 * Loads scene "Level N" when no root Level object exists, falling back to "Level 1" when N is out
 * of range.
 */
using UnityEngine;

public class GameDirectPlay : MonoBehaviour {
	public int level = 1;

	void Awake () {
		if (GameObject.Find("/Level") == null) {
			if (level >= 1 && level <= Game.Config.allLevelsData.Length) {
				Application.LoadLevel("Level " + level);
			}
			else {
				Application.LoadLevel("Level 1");
			}
		}
	}
}

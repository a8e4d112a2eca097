/*
 * Holds one LevelData per level; Game.Config finds it with FindObjectOfType.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {
	public LevelData[] allLevelsData;
}

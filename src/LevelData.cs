/*
 * Serializable per-level settings: counts of each animal, figures for one to four appearing at
 * once, spawn and pop timing, nuts and hit delay.
 */
using System;

[Serializable]
public class LevelData {
	public int numberOfMoles;
	public int numberOfRabbits;
	public int numberOfSquirrels;
	
	public int oneAtOnce;
	public int twoAtOnce;
	public int threeAtOnce;
	public int fourAtOnce;
	
	public float spawnInterval;
	public int spawnIntervalTolerance;
	public float stayTime;
	public float popTime;
	public int nuts;
	public float delayHit;
}

/*
 * Serializable game-wide settings for scores, the multiplier cap, the nut timeout and the
 * interstitial interval.
 */
using System;

[Serializable]
public class MiscData {
	public int moleScore;
	public int nutScore;
	public int squirrelScore;
	public int maxMultiplier;
	public float nutTimeout;
	public float interstitialInterval;
}

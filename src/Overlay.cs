using UnityEngine;
using System.Collections;

/// <summary>
/// One full-screen black sprite in the current scene, made on first use and gone with the scene, so a
/// new scene starts unfaded. Each method is a coroutine to yield on.
/// </summary>
public static class Overlay {
	const float Front = -100f;
	const float DimAlpha = 0.6f;

	static tk2dSprite sprite;

	static tk2dSprite Sprite {
		get {
			if (!sprite) {
				sprite = new GameObject("Overlay").AddComponent<tk2dSprite>();
				sprite.color = new Color(0f, 0f, 0f, 0f);
			}
			return sprite;
		}
	}

	/// <summary>
	/// Black to clear.
	/// </summary>
	public static IEnumerator FadeIn(float duration) {
		Sprite.color = new Color(0f, 0f, 0f, 1f);
		return Fade(Front, 0f, duration);
	}

	/// <summary>
	/// Clear to black.
	/// </summary>
	public static IEnumerator FadeOut(float duration) {
		return Fade(Front, 1f, duration);
	}

	/// <summary>
	/// Darkens what is behind the panel part way.
	/// </summary>
	public static IEnumerator Dim(GameObject panel, float duration) {
		return Fade(panel.transform.localPosition.z + 1f, DimAlpha, duration);
	}

	public static IEnumerator Clear(GameObject panel, float duration) {
		return Fade(panel.transform.localPosition.z + 1f, 0f, duration);
	}

	static IEnumerator Fade(float z, float alpha, float duration) {
		tk2dSprite black = Sprite;
		black.transform.localPosition = new Vector3(0f, 0f, z);
		float from = black.color.a;
		for (float t = 0f; t < duration; t += Time.deltaTime) {
			black.color = new Color(0f, 0f, 0f, from + (alpha - from) * t / duration);
			yield return null;
		}
		black.color = new Color(0f, 0f, 0f, alpha);
	}
}

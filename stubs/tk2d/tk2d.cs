// Stand-in for 2D Toolkit's runtime classes: UI items the host touches, and sprites and text meshes
// that keep what they would draw through the Renderer on their object.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;
	public bool IsPressed { get; private set; }

	/// <summary>
	/// A touch reaches the item only through an enabled collider that is not a trigger.
	/// </summary>
	public bool Press() {
		if (!collider || !collider.enabled || collider.isTrigger) return false;
		IsPressed = true;
		if (OnDown != null) OnDown();
		return true;
	}

	/// <summary>
	/// The touch ends over the item: up, click, then release.
	/// </summary>
	public void Release() {
		if (!IsPressed) return;
		IsPressed = false;
		if (OnUp != null) OnUp();
		if (OnClick != null) OnClick();
		if (OnRelease != null) OnRelease();
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour {
	public tk2dUIItem uiItem;
}

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour {
	public string spriteName;
	public Color color = Color.white;

	public void SetSprite(string name) { spriteName = name; }
}

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public static class tk2dUITime {
	public static float deltaTime { get { return Time.deltaTime; } }
}

/// <summary>
/// Made on first use and kept across scenes, with the AudioSource that plays the UI sounds.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class tk2dUIAudioManager : MonoBehaviour {
	static tk2dUIAudioManager instance;

	public static tk2dUIAudioManager Instance {
		get {
			if (!instance) {
				instance = new GameObject("tk2dUIAudioManager").AddComponent<tk2dUIAudioManager>();
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}
}

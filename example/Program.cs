// The start: does the engine's part for the game's scripts. Loads the boot scene, then reads commands
// from standard input until it ends or the game quits: wait SECONDS, click PATH, press PATH,
// release PATH, key Escape, load SCENE, show PATH.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Builds each scene as the objects and components its scripts look up by path, and registers those
// builders with Engine by scene name. Make finds or creates an object along a slash path, making
// missing ancestors first, and Add puts a component on it, so a builder only names paths.
// Engine.Load runs a builder with loading on, so the components added here wake only once the
// whole scene exists.
Scenes.Register();
Engine.Load("0-Loading");
string line;
// Each command finishes, with every frame it runs, before the next line is read; end of input or
// Engine.quit, which Application.Quit sets, ends the loop.
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	// A count of 2 keeps all after the first space as one argument, so "click /LevelSelect/Level
	// 3/Board" keeps its path whole.
	string[] words = line.Trim().Split(' ', 2);
	string arg = words.Length > 1 ? words[1] : "";
	try {
		switch (words[0]) {
			case "": break;
			// At 1/60 s a frame, "wait 0.5" runs 30 frames; the invariant culture makes the dot
			// the decimal mark whatever the locale.
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "click":
			case "press":
				tk2dUIItem item = Item(arg);
				// A refused press leaves the item unpressed, so click skips Release; a click
				// presses and releases in one step, with no frame between.
				if (!item.Press()) Console.WriteLine(arg + " ignores the touch");
				else if (words[0] == "click") item.Release();
				break;
			case "release": Item(arg).Release(); break;
			case "key": Input.Release(Enum.Parse<KeyCode>(arg)); break;
			// LoadLevel only queues the scene; the frame run here loads it at its end, before the
			// next command is read.
			case "load": Application.LoadLevel(arg); Engine.Frame(); break;
			case "show": Show(arg); break;
			default: Console.WriteLine("Commands: wait SECONDS, click PATH, press PATH, release PATH, key Escape, load SCENE, show PATH"); break;
		}
	}
	catch (Exception e) when (e is ArgumentException || e is FormatException) {
		// Bad numbers and unknown keys, scenes or paths land here; any other exception ends the
		// program.
		Console.WriteLine("Cannot " + line + ": " + e.Message);
	}
}

static GameObject Find(string path) {
	GameObject g = GameObject.Find(path);
	if (!g) throw new ArgumentException("no object at " + path);
	return g;
}

static tk2dUIItem Item(string path) {
	tk2dUIItem item = Find(path).GetComponent<tk2dUIItem>();
	if (!item) throw new ArgumentException("no UI item at " + path);
	return item;
}

static void Show(string path) {
	Transform t = Find(path).transform;
	List<string> parts = new List<string> { "position " + t.localPosition, "rotation " + t.localRotation.eulerAngles };
	tk2dSprite sprite = t.GetComponent<tk2dSprite>();
	if (sprite) parts.Add("sprite " + sprite.spriteName + " " + sprite.color);
	tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
	if (text) parts.Add("text \"" + text.text + "\" " + text.color);
	if (t.renderer) parts.Add("renderer " + (t.renderer.enabled ? "on" : "off"));
	if (t.collider) parts.Add("collider " + (t.collider.enabled ? "on" : "off") + (t.collider.isTrigger ? ", trigger" : ""));
	if (t.audio) parts.Add("audio " + (t.audio.isPlaying ? "playing" : "stopped") + (t.audio.mute ? ", muted" : ""));
	Console.WriteLine(path + ": " + string.Join(", ", parts));
}

/*
 * Menu tests that boot to the menu through World.Boot and drive buttons with Click or with
 * separate Press and Release calls. Time moves on through Engine.Run or single Engine.Frame steps,
 * and the tests then check transforms, colours, sprite names, audio mute, the quit flag, console
 * output and logged server events. The run lengths bracket animation timings: escape must not have
 * quit after 0.5 seconds but must have quit after a further 0.6.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World {
	/// <summary>
	/// Root path of the menu's buttons; each test appends a button's relative path to it.
	/// </summary>
	const string Buttons = "/Menu/Buttons/";

	static Color Colour(string path) {
		return Find<tk2dTextMesh>(path).color;
	}

	[Fact]
	public void MusicPlaysAndEscapeFadesOutAndQuits() {
		Boot();
		Assert.True(BackgroundMusic.Instance.audio.isPlaying);
		Input.Release(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.False(Engine.quit);
		// The quit lands between 0.5 and 1.1 seconds after escape, by which time the overlay has
		// faded to fully opaque.
		Engine.Run(0.6f);
		Assert.True(Engine.quit);
		Assert.Equal(1f, Find<tk2dSprite>("/Overlay").color.a);
		Assert.True(Logged("Quit from " + DalrilinPrefs.S["DalrilinID"]));
	}

	[Fact]
	public void PlaySetsModeSelectAndLoadsTheLevelSelectWithoutQuitting() {
		Boot();
		Game.ModeSelect = false;
		Click(Buttons + "Signs/PlayButton");
		Assert.True(Game.ModeSelect);
		Input.Release(KeyCode.Escape);
		// The same 1.1 seconds that ends in a quit from the plain menu must not quit here once
		// Play has been pressed.
		Engine.Run(1.1f);
		Assert.False(Engine.quit);
		Assert.True(GameObject.Find("/LevelSelect"));
	}

	[Fact]
	public void RateMoreAndStore() {
		Boot();
		string output = Output(() => {
			Click(Buttons + "Signs/RateButton");
			Click(Buttons + "Signs/MoreButton");
			Click(Buttons + "Signs/StoreButton");
			Engine.Run(0.1f);
		});
		Assert.Contains("OpenURL market://details?id=com.dorvolia.molehunt", output);
		Assert.Contains("OpenURL market://search?q=pub:Dalrilin+Software", output);
		Assert.Contains("Store not implemented", output);
		Assert.True(Logged("Rate from " + DalrilinPrefs.S["DalrilinID"]));
		Assert.True(Logged("MoreGames from " + DalrilinPrefs.S["DalrilinID"]));
	}

	[Fact]
	public void HelpOpensScrollsAndBackClosesIt() {
		Boot();
		Transform help = GameObject.Find("/Menu/Help").transform;
		Transform content = GameObject.Find("/Menu/Help/Description/Content").transform;
		// Before help is opened, the back button refuses the press, so Click returns false.
		Assert.False(Click("/Menu/Help/Board/LeftSide/BackButton"));

		Click(Buttons + "LowerRightAnchor/HelpButton");
		Engine.Run(0.75f);
		Assert.Equal(0f, help.localPosition.x);
		Assert.Equal(0f, GameObject.Find("/Menu/Help/Board/RightSide").transform.localPosition.x);
		Assert.Equal(Color.white, Colour("/Menu/Help/Info"));
		Engine.Run(2.5f);
		// After 3.25 seconds in total, the content has scrolled to a y between 40 and 60.
		Assert.InRange(content.localPosition.y, 40f, 60f);
		Assert.Equal(Color.white, Colour("/Menu/Help/Dots"));
		Engine.Run(0.5f);
		tk2dSprite overlay = Find<tk2dSprite>("/Overlay");
		// The overlay sits one unit further along z than the help panel and is only partly
		// transparent.
		Assert.Equal(help.localPosition.z + 1f, overlay.transform.localPosition.z);
		Assert.InRange(overlay.color.a, 0.1f, 0.9f);

		// Holding a press on the description freezes the scroll: y stays the same across 0.5
		// seconds.
		Find<tk2dUIItem>("/Menu/Help/Description").Press();
		float stopped = content.localPosition.y;
		Engine.Run(0.5f);
		Assert.Equal(stopped, content.localPosition.y);
		Find<tk2dUIItem>("/Menu/Help/Description").Release();

		Assert.True(Click("/Menu/Help/Board/LeftSide/BackButton"));
		Engine.Run(1.1f);
		// Closing help moves the panel back to x 1280 and the left side to -400, clears the text
		// and overlay, and stops the back button from taking presses.
		Assert.Equal(1280f, help.localPosition.x);
		Assert.Equal(-400f, GameObject.Find("/Menu/Help/Board/LeftSide").transform.localPosition.x);
		Assert.Equal(0f, Colour("/Menu/Help/Info").a);
		Assert.Equal(0f, overlay.color.a);
		Assert.False(Click("/Menu/Help/Board/LeftSide/BackButton"));
		Input.Release(KeyCode.Escape);
		Engine.Run(1.1f);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HelpScrollsToTheEndAndHidesTheDots() {
		Boot();
		Click(Buttons + "LowerRightAnchor/HelpButton");
		// 21 seconds is enough to reach the end of the scroll, where y settles between 1700 and
		// 1702 and the dots have faded out.
		Engine.Run(21f);
		Assert.InRange(GameObject.Find("/Menu/Help/Description/Content").transform.localPosition.y, 1700f, 1702f);
		Assert.Equal(0f, Colour("/Menu/Help/Dots").a);
		Click("/Menu/Help/Description");
		Input.Release(KeyCode.Escape);
		Engine.Run(1.1f);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SoundFlipsStoresMutesAndHoldsAfterARestart() {
		Boot();
		tk2dSprite sprite = Find<tk2dSprite>(Buttons + "LowerRightAnchor/SoundButton");
		Assert.Equal("SoundOn", sprite.spriteName);
		Click(Buttons + "LowerRightAnchor/SoundButton");
		Assert.Equal("SoundOff", sprite.spriteName);
		// The mute takes effect one frame after the sprite changes: the first frame still shows
		// audio on, and the second shows both sources muted.
		Engine.Frame();
		Assert.False(BackgroundMusic.Instance.audio.mute);
		Engine.Frame();
		Assert.True(BackgroundMusic.Instance.audio.mute);
		Assert.True(tk2dUIAudioManager.Instance.audio.mute);
		Engine.Run(0.1f);
		Assert.True(Logged("SoundOff from " + DalrilinPrefs.S["DalrilinID"]));

		// After a reset and a new boot, the stored choice is read back: the button starts as
		// SoundOff and both audio sources are muted.
		Engine.Reset();
		Boot();
		Assert.Equal("SoundOff", Find<tk2dSprite>(Buttons + "LowerRightAnchor/SoundButton").spriteName);
		Assert.True(BackgroundMusic.Instance.audio.mute);
		Assert.True(tk2dUIAudioManager.Instance.audio.mute);
		Click(Buttons + "LowerRightAnchor/SoundButton");
		Engine.Run(0.1f);
		Assert.False(BackgroundMusic.Instance.audio.mute);
		// Switching sound back on stores 1 under "Sound".
		Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
	}

	[Fact]
	public void ButtonTintFollowsThePress() {
		Boot();
		tk2dUIItem store = Find<tk2dUIItem>(Buttons + "Signs/StoreButton");
		tk2dUIColorItem tint = store.GetComponent<tk2dUIColorItem>();
		store.Press();
		Engine.Run(0.05f);
		// With the default timing, the tint is partway to gray after 0.05 seconds (red between 0.6
		// and 0.9), fully gray by 0.15, and back to white 0.15 seconds after release.
		Assert.InRange(tint.sprite.color.r, 0.6f, 0.9f);
		Engine.Run(0.1f);
		Assert.Equal(Color.gray, tint.sprite.color);
		store.Release();
		Engine.Run(0.15f);
		Assert.Equal(Color.white, tint.sprite.color);

		// A zero duration makes the tint switch at once on press and on release, without running
		// the engine.
		tint.coloringDuration = 0f;
		store.Press();
		Assert.Equal(Color.gray, tint.sprite.color);
		store.Release();
		Assert.Equal(Color.white, tint.sprite.color);

		tint.coloringDuration = 0.1f;
		// When the button can't be held down, the tint returns to white within 0.3 seconds even
		// though the press continues.
		tint.canButtonBeHeldDown = false;
		store.Press();
		Engine.Run(0.1f);
		Assert.NotEqual(Color.white, tint.sprite.color);
		Engine.Run(0.2f);
		Assert.Equal(Color.white, tint.sprite.color);
		store.Release();
		Engine.Run(0.15f);
		store.Press();
		Engine.Run(0.05f);
		Assert.InRange(tint.sprite.color.r, 0.6f, 0.9f);
	}

	[Fact]
	public void SoundToggleChangesOnlyOnARealChangeAndOnThePressWhenSet() {
		Boot();
		tk2dUIToggleSpriteItem toggle = Find<tk2dUIToggleSpriteItem>(Buttons + "LowerRightAnchor/SoundButton");
		int toggled = 0;
		toggle.OnToggle += item => toggled++;
		toggle.IsOn = true;
		toggle.IsOn = false;
		toggle.IsOn = false;
		// Of the three assignments, only one fires OnToggle, so setting the same value twice does
		// not count.
		Assert.Equal(1, toggled);
		Assert.Equal("SoundOff", toggle.sprite.spriteName);
		// Setting IsOn directly leaves the "Sound" pref unset, so it reads back as the -1 default.
		Assert.Equal(-1, PlayerPrefs.GetInt("Sound", -1));

		// With activateOnPress, the state flips on Press, and Release leaves it as it is, which
		// brings the count to 2.
		toggle.activateOnPress = true;
		toggle.uiItem.Press();
		Assert.Equal("SoundOn", toggle.sprite.spriteName);
		toggle.uiItem.Release();
		Assert.Equal("SoundOn", toggle.sprite.spriteName);
		Assert.Equal(2, toggled);
	}
}

/*
 * Boot-scene tests that load the loading scene and step the engine by frames or seconds. They
 * check the dots animation, the switch to the menu, what registration stores in DalrilinPrefs, and
 * the events the test server receives. Each test gets a fresh World, so the prefs start empty and
 * posts go to the local server on port 8651.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests : World {
	[Fact]
	public void DotsShowInTurnThenTheMenuLoads() {
		Engine.Load("0-Loading");
		tk2dSprite dots = Find<tk2dSprite>("/Loading/LowerCenterAnchor/LoadingBoard/Dots");
		List<string> shown = new List<string>();
		// The loop stops after 360 frames or as soon as the dots object is destroyed, because a
		// destroyed Unity object tests false.
		for (int frame = 0; frame < 360 && dots; frame++) {
			Engine.Frame();
			string now = !dots ? "gone" : dots.renderer.enabled ? dots.spriteName : "hidden";
			// Only changes are recorded, so a run of identical frames collapses into one entry,
			// which gives the five-step sequence asserted below.
			if (shown.Count == 0 || shown[shown.Count - 1] != now) shown.Add(now);
		}
		Assert.Equal(new[] { "hidden", "1Dots", "2Dots", "3Dots", "gone" }, shown);
		Assert.True(GameObject.Find("/Menu"));
	}

	[Fact]
	public void RegistrationStoresTheServersAnswer() {
		Engine.Load("0-Loading");
		Engine.Run(0.1f);
		// The prefs are read after Engine.Reset, so the stored ID and name must outlast the reset.
		Engine.Reset();
		string id = DalrilinPrefs.S["DalrilinID"];
		Assert.NotEqual("", id);
		Assert.Equal("Player" + id, DalrilinPrefs.S["DalrilinName"]);
		Assert.True(DalrilinPrefs.B["DalrilinNameSync", false]);
	}

	[Fact]
	public void AFailedRegistrationIsLoggedAndKeepsTheStoredValues() {
		DalrilinPrefs.S["DalrilinID"] = "7";
		// Port 8659 is not the 8651 the shared server listens on, and the test expects the request
		// to fail, an error to be printed, and the preset ID "7" to stay.
		DalrilinNet.BaseAddress = "http://127.0.0.1:8659/";
		string output = Output(() => {
			Engine.Load("0-Loading");
			Engine.Run(0.1f);
		});
		Assert.Contains("RequestIdentify(): Error: ", output);
		Assert.Equal("7", DalrilinPrefs.S["DalrilinID"]);
		Assert.False(DalrilinPrefs.B["DalrilinNameSync", false]);
	}

	[Fact]
	public void EventsReachTheServerWithTheStoredId() {
		DalrilinPrefs.S["DalrilinID"] = "41";
		Boot();
		Assert.True(Logged("Bootup from 41"));
		Click("/Menu/Buttons/LowerRightAnchor/HelpButton");
		Engine.Run(0.1f);
		// The ID is read again rather than written as "41", so the check follows whatever ID the
		// prefs hold after boot.
		Assert.True(Logged("Help from " + DalrilinPrefs.S["DalrilinID"]));
	}
}

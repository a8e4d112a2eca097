/*
 * Scene tests for the level select board, the direct-play scenes and the squirrel animation in
 * level 1. Star counts are seeded through PlayerPrefs before loading, and the direct-play scenes
 * are registered inside the test.
 */
using UnityEngine;
using Xunit;

public class SceneTests : World {
	static string Sprite(string path) {
		return Find<tk2dSprite>(path).spriteName;
	}

	[Fact]
	public void LevelSelectOpensLevelsByTheStarsStored() {
		// With 3 stars stored for level 1 and 1 for level 2, levels 1 to 3 are open. Level 4 shows
		// a locked board, a hidden number and no response to a click.
		PlayerPrefs.SetInt("Stars Level 1", 3);
		PlayerPrefs.SetInt("Stars Level 2", 1);
		Engine.Load("2-LevelSelect");
		Assert.Equal(new[] { "StarFull", "StarFull", "StarFull" }, new[] { Sprite("/LevelSelect/Level 1/Star1"), Sprite("/LevelSelect/Level 1/Star2"), Sprite("/LevelSelect/Level 1/Star3") });
		Assert.Equal(new[] { "StarFull", "StarEmpty" }, new[] { Sprite("/LevelSelect/Level 2/Star1"), Sprite("/LevelSelect/Level 2/Star2") });
		Assert.Equal("LevelBoard", Sprite("/LevelSelect/Level 3/Board"));
		Assert.Equal("3", Find<tk2dTextMesh>("/LevelSelect/Level 3/Number").text);
		Assert.True(Find<Renderer>("/LevelSelect/Level 3/Star1").enabled);
		Assert.Equal("LevelBoardLocked", Sprite("/LevelSelect/Level 4/Board"));
		Assert.False(Find<Renderer>("/LevelSelect/Level 4/Number").enabled);
		Assert.False(Click("/LevelSelect/Level 4/Board"));

		Assert.True(Click("/LevelSelect/Level 2/Board"));
		Assert.Contains("Loaded scene Level 2", Output(() => Engine.Run(1.1f)));
	}

	[Theory]
	[InlineData("Direct 3", "Level 3")]
	[InlineData("Direct 0", "Level 1")]
	[InlineData("Direct 7", "Level 1")]
	public void DirectPlayLoadsTheConfiguredLevel(string scene, string level) {
		// Substring(7) takes the number after "Direct " and builds a game scene for it; the cases
		// show that 0 and 7 both end up loading Level 1.
		Engine.Scenes[scene] = () => Scenes.GameScene(int.Parse(scene.Substring(7)));
		string output = Output(() => {
			Engine.Load(scene);
			Engine.Run(0.05f);
		});
		// The level's own scene holds /Level, so its GameDirectPlay loads nothing more.
		Assert.EndsWith("Loaded scene " + level, output.Trim());
	}

	[Fact]
	public void SquirrelSweepsBetweenZeroAndMinusTwenty() {
		Engine.Load("Level 1");
		Transform squirrel = GameObject.Find("/Level/Squirrel").transform;
		// low starts at 0 and high at -20, so each one moves only as angles are seen; the final
		// asserts then require the sweep to come within 1 degree of both ends.
		float low = 0f, high = -20f;
		Engine.Frame();
		for (int frame = 0; frame < 60; frame++) {
			float before = squirrel.localRotation.eulerAngles.z;
			Engine.Frame();
			float angle = squirrel.localRotation.eulerAngles.z;
			Assert.InRange(angle, -20f, 0f);
			// Between frames the angle may change by at most 1.01 degrees, so the sweep is gradual
			// rather than a jump.
			Assert.InRange(System.Math.Abs(angle - before), 0f, 1.01f);
			low = System.Math.Min(low, angle);
			high = System.Math.Max(high, angle);
		}
		Assert.InRange(low, -20f, -19f);
		Assert.InRange(high, -1f, 0f);
	}
}

using UnityEngine;

/// <summary>
/// The game's scenes, each made as its objects would stand, with the paths the scripts look up.
/// </summary>
public static class Scenes {
	public const int Levels = 6;

	public static void Register() {
		Engine.Scenes["0-Loading"] = LoadingScene;
		Engine.Scenes["1-Menu"] = MenuScene;
		Engine.Scenes["2-LevelSelect"] = LevelSelectScene;
		// DirectPlay builds the game with level 2 and no squirrel; every "Level N" name runs the
		// same LevelScene, which hands GameScene level 1.
		Engine.Scenes["DirectPlay"] = () => GameScene(2);
		for (int n = 1; n <= Levels; n++) {
			Engine.Scenes["Level " + n] = LevelScene;
		}
	}

	/// <summary>
	/// The object at the path, made with the missing objects on the path if it is not there.
	/// </summary>
	public static GameObject Make(string path) {
		GameObject g = GameObject.Find(path);
		if (!g) {
			// For "/Menu/Help/Board", slash is 10: the object is named "Board" and its parent
			// comes from "/Menu/Help"; for "/Menu" slash is 0, so the object stays at the root.
			int slash = path.LastIndexOf('/');
			g = new GameObject(path.Substring(slash + 1));
			if (slash > 0) {
				g.transform.parent = Make(path.Substring(0, slash)).transform;
			}
		}
		return g;
	}

	public static T Add<T>(string path) where T : Component, new() {
		return Make(path).AddComponent<T>();
	}

	static tk2dUIItem Button(string path) {
		// The collider goes on first because Press refuses an item without an enabled, non-trigger
		// collider.
		Add<Collider>(path);
		return Add<tk2dUIItem>(path);
	}

	static void LoadingScene() {
		Add<tk2dSprite>("/Loading/LowerCenterAnchor/LoadingBoard/Dots");
		Add<Loading>("/Loading");
		Add<Dalrilin>("/Dalrilin");
		Add<AudioSource>("/BackgroundMusic");
		Add<BackgroundMusic>("/BackgroundMusic");
	}

	static void MenuScene() {
		foreach (string name in new[] { "Signs/PlayButton", "Signs/StoreButton", "Signs/RateButton", "Signs/MoreButton", "LowerRightAnchor/HelpButton", "LowerRightAnchor/SoundButton", "LowerLeftAnchor/FacebookButton", "LowerLeftAnchor/TwitterButton" }) {
			// Add finds the object made by the first call, so each button's tint, item, collider
			// and sprite share one object.
			tk2dUIColorItem tint = Add<tk2dUIColorItem>("/Menu/Buttons/" + name);
			tint.uiItem = Button("/Menu/Buttons/" + name);
			tint.sprite = Add<tk2dSprite>("/Menu/Buttons/" + name);
			tint.coloringDuration = 0.1f;
		}
		tk2dUIToggleSpriteItem sound = Add<tk2dUIToggleSpriteItem>("/Menu/Buttons/LowerRightAnchor/SoundButton");
		sound.uiItem = sound.GetComponent<tk2dUIItem>();
		sound.sprite = sound.GetComponent<tk2dSprite>();
		sound.onStateTexture = new Texture2D { name = "SoundOn" };
		sound.offStateTexture = new Texture2D { name = "SoundOff" };
		sound.defaultState = true;
		sound.storeInPlayerPrefs = true;
		sound.playerPrefsStringKey = "Sound";

		Make("/Menu/Help").transform.localPosition = new Vector3(1280f, 0f, -10f);
		Make("/Menu/Help/Board/LeftSide").transform.localPosition = new Vector3(-400f, 0f, 0f);
		Make("/Menu/Help/Board/RightSide").transform.localPosition = new Vector3(400f, 0f, 0f);
		// As a trigger, the back button refuses presses.
		Button("/Menu/Help/Board/LeftSide/BackButton").collider.isTrigger = true;
		Button("/Menu/Help/Description");
		foreach (string text in new[] { "Description/Content/Text", "Dots", "Info" }) {
			Add<tk2dTextMesh>("/Menu/Help/" + text);
		}
		Add<Menu>("/Menu");
	}

	static void LevelSelectScene() {
		for (int n = 1; n <= Levels; n++) {
			string path = "/LevelSelect/Level " + n;
			// The disabled collider makes Press fail on a locked level's board.
			Button(path + "/Board").collider.enabled = false;
			Add<tk2dSprite>(path + "/Board").SetSprite("LevelBoardLocked");
			Add<tk2dTextMesh>(path + "/Number");
			for (int i = 1; i <= 3; i++) {
				Add<tk2dSprite>(path + "/Star" + i).SetSprite("StarEmpty");
			}
			// Also hides the renderers that the sprites and text meshes pulled in through
			// RequireComponent, so the whole entry starts hidden.
			foreach (Renderer r in Make(path).transform.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			Add<LevelButton>(path);
		}
	}

	static void LevelScene() {
		Add<SquirrelWave>("/Level/Squirrel");
		GameScene(1);
	}

	/// <summary>
	/// The game object with its configuration and GameDirectPlay set to the level.
	/// </summary>
	public static void GameScene(int level) {
		GameConfig config = Add<GameConfig>("/Game");
		// Each slot gets its own LevelData, so no entry of allLevelsData is null.
		config.allLevelsData = new LevelData[Levels];
		for (int i = 0; i < Levels; i++) {
			config.allLevelsData[i] = new LevelData();
		}
		Add<GameDirectPlay>("/Game").level = level;
	}
}

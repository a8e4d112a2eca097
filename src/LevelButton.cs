/*
 * Shows a level-select button that reads saved star counts from PlayerPrefs to draw itself
 * unlocked and fill its stars, then fades the overlay out and loads the scene named like this
 * object when clicked. Awake finds the Board click item before OnEnable subscribes to it, and
 * OnDisable unsubscribes the same handler.
 */
using UnityEngine;
using System.Collections;

public class LevelButton : MonoBehaviour {

	private tk2dUIItem UI;
	private Transform board;

	void Awake ()
	{
		board = transform.Find("Board");
		UI = transform.Find("Board").GetComponent<tk2dUIItem>();
		SetLevelState();
	}
	
	void OnEnable()
	{
		UI.OnClick += LevelButtonClick;
	}
	
	void OnDisable()
	{
		UI.OnClick -= LevelButtonClick;
	}
	
	void LevelButtonClick ()
	{			
		StartCoroutine (LoadLevel());
	}
	
	IEnumerator LoadLevel ()
	{
		// The scene change waits until the one-second fade coroutine has finished.
		yield return StartCoroutine (Overlay.FadeOut (1.0f));
		Application.LoadLevel (this.name);
	}
	
	void SetLevelState()
	{
		// The object name must be "Level N": skipping its six characters, "Level 7" parses to 7,
		// and any other shape throws here.
		int lvl = int.Parse (this.name.Substring(6));
		
		string pref = "Level " + (lvl - 1).ToString();
		int maxStars = PlayerPrefs.GetInt("Stars " + pref, 0);
		
		// Level 7 opens once "Stars Level 6" is above zero; Level 1 is always open.
		bool unlocked = maxStars > 0 || this.name == "Level 1";
		
		if (unlocked)
		{
			
			Transform[] children = GetComponentsInChildren<Transform>();
			
			foreach(Transform item in children)
			{
				if (item != transform)
				{
					item.renderer.enabled = true;
				}
			}
			board.GetComponent<tk2dSprite>().SetSprite("LevelBoard");
			board.collider.enabled = true;
			this.transform.Find("Number").GetComponent<tk2dTextMesh>().text = lvl.ToString();
			
			int stars = PlayerPrefs.GetInt("Stars " + this.name, 0);
			// Three saved stars fill Star1 through Star3.
			for (int i = 1; i <= stars; i++)
			{
				tk2dSprite star = transform.Find("Star" + i.ToString()).GetComponent<tk2dSprite>();
				star.SetSprite("StarFull");				
			}
		}
			
	}

}

/*
 * Drives the main menu scene: buttons open the level select, external pages, the sound setting and
 * an animated help panel, and Escape quits after a fade. Awake resolves every object by scene
 * path, and OnEnable then wires the handlers to those fields, so Awake must run first. The help
 * panel runs as a chain of coroutines, ShowBoards then ShowDescription then AutoScroll, and
 * HideDescription then HideBoards reverse it. DotsManage and DotsCheck keep the dots hint in step
 * with the scroll position, and StopAllCoroutines in the play and back handlers ends any chain
 * still running.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour {
	tk2dUIItem playButton;
	tk2dUIItem storeButton;
	tk2dUIItem rateButton;
	tk2dUIItem moreButton;
	
	tk2dUIItem helpButton;
	tk2dUIItem soundButton;
	
	tk2dUIItem facebookButton;
	tk2dUIItem twitterButton;
	
	tk2dUIItem backButton;
	tk2dUIItem scrollUI;
	
	Transform leftBoard;
	Transform rightBoard;
	
	GameObject helpBoard;
	tk2dTextMesh descriptionText;
	tk2dTextMesh dotsText;
	tk2dTextMesh infoText;
	
	Transform contentContainer;
	
	void Awake() {
		playButton = GameObject.Find("/Menu/Buttons/Signs/PlayButton").GetComponent<tk2dUIItem>();
		storeButton = GameObject.Find("/Menu/Buttons/Signs/StoreButton").GetComponent<tk2dUIItem>();
		rateButton = GameObject.Find("/Menu/Buttons/Signs/RateButton").GetComponent<tk2dUIItem>();
		moreButton = GameObject.Find("/Menu/Buttons/Signs/MoreButton").GetComponent<tk2dUIItem>();

		helpButton = GameObject.Find("/Menu/Buttons/LowerRightAnchor/HelpButton").GetComponent<tk2dUIItem>();
		soundButton = GameObject.Find("/Menu/Buttons/LowerRightAnchor/SoundButton").GetComponent<tk2dUIItem>();

		facebookButton = GameObject.Find("/Menu/Buttons/LowerLeftAnchor/FacebookButton").GetComponent<tk2dUIItem>();
		twitterButton = GameObject.Find("/Menu/Buttons/LowerLeftAnchor/TwitterButton").GetComponent<tk2dUIItem>();

		leftBoard = GameObject.Find("/Menu/Help/Board/LeftSide").transform;
		rightBoard = GameObject.Find("/Menu/Help/Board/RightSide").transform;
		backButton = GameObject.Find("/Menu/Help/Board/LeftSide/BackButton").GetComponent<tk2dUIItem>();
		
		helpBoard = GameObject.Find("/Menu/Help");
		
		contentContainer = GameObject.Find("/Menu/Help/Description/Content").transform;
		
		descriptionText = GameObject.Find("/Menu/Help/Description/Content/Text").GetComponent<tk2dTextMesh>();
		// Help texts start transparent; ShowDescription fades them in when the panel opens.
		descriptionText.color = new Color(1f, 1f, 1f, 0f);
		
		dotsText = GameObject.Find("/Menu/Help/Dots").GetComponent<tk2dTextMesh>();
		dotsText.color = new Color(1f, 1f, 1f, 0f);
		
		infoText = GameObject.Find("/Menu/Help/Info").GetComponent<tk2dTextMesh>();
		infoText.color = new Color(1f, 1f, 1f, 0f);
		
		scrollUI = GameObject.Find("/Menu/Help/Description").GetComponent<tk2dUIItem>();
		
		// Starts the music only if a player exists and is idle, so coming back to the menu does
		// not restart a track that is already playing.
		if (BackgroundMusic.Instance != null && BackgroundMusic.Instance.audio.isPlaying == false) {
			BackgroundMusic.Instance.audio.Play();
		}
	}

	void OnEnable() {
		// Relies on Awake having filled these fields; Unity runs Awake before OnEnable on the same
		// component.
		playButton.OnClick += this.PlayButtonClick;
		storeButton.OnClick += this.StoreButtonClick;
		rateButton.OnClick += this.RateButtonClick;
		moreButton.OnClick += this.MoreButtonClick;

		helpButton.OnClick += this.HelpButtonClick;
		soundButton.OnClick += this.SoundButtonClick;

		facebookButton.OnClick += this.FacebookButtonClick;
		twitterButton.OnClick += this.TwitterButtonClick;

		backButton.OnClick += this.BackButtonClick;
		scrollUI.OnDown += this.OnScrollDown;
	}
	
	// Clean up
	void OnDisable () {
		// Removes exactly the handlers OnEnable added, so a disabled menu reacts to no button.
		playButton.OnClick -= this.PlayButtonClick;
		storeButton.OnClick -= this.StoreButtonClick;
		rateButton.OnClick -= this.RateButtonClick;
		moreButton.OnClick -= this.MoreButtonClick;
		
		helpButton.OnClick -= this.HelpButtonClick;
		soundButton.OnClick -= this.SoundButtonClick;
		
		facebookButton.OnClick -= this.FacebookButtonClick;
		twitterButton.OnClick -= this.TwitterButtonClick;
		
		backButton.OnClick -= this.BackButtonClick;
		scrollUI.OnDown -= this.OnScrollDown;
	}
	
	void Start() {
		StartCoroutine(Overlay.FadeIn(1f));
		StartCoroutine(this.WaitForEscape());
	}
	
	IEnumerator WaitForEscape() {
		// GetKeyUp is true only in the frame the key is released, so it is polled once per frame.
		while(!Input.GetKeyUp(KeyCode.Escape)) {
			yield return null;
		}
		StartCoroutine(this.QuitApplication ());
	}

	void PlayButtonClick() {
		Game.ModeSelect = true;
		// Stops WaitForEscape and any help animation, so pressing Escape during the fade cannot
		// also start quitting.
		StopAllCoroutines();
		StartCoroutine(this.LoadLevelSelect());
	}
	
	void StoreButtonClick() {
		Debug.Log("Store not implemented");
	}
	
	void RateButtonClick() {
        DalrilinAnalytics.Log("Rate");
        Application.OpenURL("market://details?id=com.dorvolia.molehunt");
	}
	
	void MoreButtonClick() {
        DalrilinAnalytics.Log("MoreGames");
        Application.OpenURL("market://search?q=pub:Dalrilin+Software");
	}
	
	void HelpButtonClick() {
        DalrilinAnalytics.Log("Help");
		// Paired with BackButtonClick, which sets it back to true when the panel closes.
		backButton.collider.isTrigger = false;
		StartCoroutine(Overlay.Dim(helpBoard, 1f));
		StartCoroutine(ShowBoards());
	}
	
	void SoundButtonClick() {
		StartCoroutine(this.UpdateAudio());
	}
	
	void FacebookButtonClick() {
	}
	
	void TwitterButtonClick() {
	}
	
	void BackButtonClick() {
		backButton.collider.isTrigger = true;
		// Stops ShowBoards, ShowDescription, AutoScroll and DotsManage so they do not fight
		// HideBoards; WaitForEscape stops too, so it starts again.
		StopAllCoroutines();
		StartCoroutine(this.WaitForEscape());
		StartCoroutine(HideBoards());
		StartCoroutine(Overlay.Clear(helpBoard, 1f));
	}
	
	void OnScrollDown() {
		// Info text is exactly white only after ShowDescription's last step (fraction 1), which is
		// the point where AutoScroll is started.
		if (infoText.color == Color.white) {
			StopCoroutine("AutoScroll");
		}
		StartCoroutine(DotsManage());
	}
	
	void DotsCheck(){
		// Dots hide once the content is within 30 units of where AutoScroll stops (1700); for
		// example y = 1680 gives transparent dots and y = 1500 gives white ones.
		if (contentContainer.localPosition.y >= 1670) {
			dotsText.color = new Color(1f, 1f, 1f, 0f);
		}else{
			dotsText.color = Color.white;
		}
	}
	
	IEnumerator DotsManage() {
		bool contentIsMoving = false;
		float lastPosition = contentContainer.localPosition.y;
		
		// Keeps running after release while the content still moves between frames, and ends on
		// the first frame in which it stays still.
		while (scrollUI.IsPressed || contentIsMoving) {
			DotsCheck();
			
			yield return null;
            
            // Compared after the yield, so it measures movement over the frame just rendered.
            if (contentContainer.localPosition.y != lastPosition) {
				contentIsMoving = true;
            }
			else {
				contentIsMoving = false;
            }
			lastPosition = contentContainer.localPosition.y;
		}
	}
		
	IEnumerator UpdateAudio() {
		// The two yields delay reading "Sound" until after the click, so a value written to that
		// key during the click handlers is already visible; with no key stored, the default 1
		// counts as sound on.
		yield return null;
		yield return null;
		
		if (PlayerPrefs.GetInt("Sound", 1) == 1) {
            DalrilinAnalytics.Log("SoundOn");
			BackgroundMusic.Instance.audio.mute = false;
			tk2dUIAudioManager.Instance.audio.mute = false;
		}else{
            DalrilinAnalytics.Log("SoundOff");
			BackgroundMusic.Instance.audio.mute = true;
			tk2dUIAudioManager.Instance.audio.mute = true;
		}
	}
		
	
	IEnumerator ShowBoards(){
		// Resets the scroll to the top and brings the panel, which HideBoards parks at x = 1280,
		// back on screen before the slide.
		contentContainer.localPosition = Vector3.zero;
		helpBoard.transform.localPosition = new Vector3(0, helpBoard.transform.localPosition.y, helpBoard.transform.localPosition.z);
		
		float duration = 0.5f;
		float lerpTime = 0f;
		while (lerpTime < duration) {
			lerpTime += tk2dUITime.deltaTime;
			float lerpFrac = Mathf.Clamp(lerpTime / duration, 0f, 1f);
			// Squaring gives an ease-in: at 0.25 s the fraction is 0.5, which squares to 0.25, so
			// the boards sit at -300 and 300.
			lerpFrac *= lerpFrac;
			
			leftBoard.localPosition = Vector3.Lerp(new Vector3(-400, 0, 0), Vector3.zero, lerpFrac);
			rightBoard.localPosition = Vector3.Lerp(new Vector3(400, 0, 0), Vector3.zero, lerpFrac);
			yield return null;
		}
		StartCoroutine(ShowDescription());
	}
	
	IEnumerator HideBoards(){
		// The texts fade out fully before the boards slide apart.
		yield return StartCoroutine(HideDescription());
		
		float duration = 0.5f;
		float lerpTime = 0f;
		while (lerpTime < duration) {
			lerpTime += tk2dUITime.deltaTime;
			float lerpFrac = Mathf.Clamp(lerpTime / duration, 0f, 1f);
			lerpFrac *= lerpFrac;
			
			leftBoard.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(-400, 0, 0), lerpFrac);
			rightBoard.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(400, 0, 0), lerpFrac);
			yield return null;
		}
		
		// Parks the panel off to the side until ShowBoards sets x back to 0.
		helpBoard.transform.localPosition = new Vector3(1280f, helpBoard.transform.localPosition.y, helpBoard.transform.localPosition.z);
	}
	
	IEnumerator ShowDescription(){
		float duration = 0.2f;
		float lerpTime = 0f;
		while (lerpTime < duration) {
			lerpTime += tk2dUITime.deltaTime;
			float lerpFrac = Mathf.Clamp(lerpTime / duration, 0f, 1f);
			lerpFrac *= lerpFrac;
			
			descriptionText.color = Color.Lerp(new Color(1f,1f,1f,0f), Color.white, lerpFrac);
			dotsText.color = Color.Lerp(new Color(1f,1f,1f,0f), Color.white, lerpFrac);
			infoText.color = Color.Lerp(new Color(1f,1f,1f,0f), Color.white, lerpFrac);
			yield return null;
		}
		// Started by name so that OnScrollDown can stop it with StopCoroutine(string), which only
		// stops coroutines started from a string.
		StartCoroutine("AutoScroll");
	}
		
	IEnumerator HideDescription(){
		// Starts from the current dots colour, which DotsCheck may already have made transparent,
		// so the dots do not flash white while fading out.
		Color dotsColor = dotsText.color;
		
		float duration = 0.2f;
		float lerpTime = 0f;
		while (lerpTime < duration) {
			lerpTime += tk2dUITime.deltaTime;
			float lerpFrac = Mathf.Clamp(lerpTime / duration, 0f, 1f);
			lerpFrac *= lerpFrac;
			
			descriptionText.color = Color.Lerp(Color.white, new Color(1f,1f,1f,0f), lerpFrac);
			dotsText.color = Color.Lerp(dotsColor, new Color(1f,1f,1f,0f), lerpFrac);
			infoText.color = Color.Lerp(Color.white, new Color(1f,1f,1f,0f), lerpFrac);
			yield return null;
		}
	}
	
	
	IEnumerator AutoScroll(){
		// After two seconds, scrolls at 100 units per second, so it goes from 0 to 1700 in about
		// 17 seconds.
		yield return new WaitForSeconds(2f);
		while (contentContainer.localPosition.y < 1700f) {
			// Uses Time.deltaTime, unlike the tk2dUITime.deltaTime used by the other animations
			// here.
			contentContainer.Translate(0, 100 * Time.deltaTime, 0);
		
			DotsCheck();
			yield return null;
		}
	}
		
	IEnumerator LoadLevelSelect() {
		// Awaited, so the scene loads only once the screen has faded out.
		yield return StartCoroutine(Overlay.FadeOut(1f));
		Application.LoadLevel("2-LevelSelect");
	}
		
	IEnumerator QuitApplication() {
        DalrilinAnalytics.Log("Quit");
		yield return StartCoroutine(Overlay.FadeOut(1f));
		
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}
}

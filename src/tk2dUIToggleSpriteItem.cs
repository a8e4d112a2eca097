/*
 * Flips a boolean state on click, or on press when activateOnPress is set, shows one of two
 * sprites for it and raises OnToggle. The state can be kept in PlayerPrefs under
 * playerPrefsStringKey: Start loads the stored value, and ButtonToggle writes it back.
 */
using UnityEngine;

/// <summary>
/// Cycles through textures on the sprite on button down or button up
/// </summary>
[AddComponentMenu("2D Toolkit/UI/tk2dUIToggleSpriteItem*")]
public class tk2dUIToggleSpriteItem : tk2dUIBaseItemControl {

    public tk2dSprite sprite;
    public Texture2D onStateTexture;
    public Texture2D offStateTexture;
    
    
    public bool activateOnPress = false;
    
    public bool defaultState = false;
    public bool storeInPlayerPrefs;
    public string playerPrefsStringKey;

    private bool playerPrefsValue {
        // A missing key reads as defaultState, and the setter saves at once.
        get { return PlayerPrefs.GetInt(playerPrefsStringKey, defaultState?1:0) == 1; }
        set { PlayerPrefs.SetInt(playerPrefsStringKey, value ? 1 : 0); PlayerPrefs.Save(); } 
    }

    [SerializeField]
    private bool isOn;
    public bool IsOn
    {
        get { return isOn; }
        set
        {
            // Updates the sprite and fires OnToggle only on a real change, and does not write to
            // PlayerPrefs.
            if (isOn != value)
            {
                isOn = value;
                SetState(isOn);
                if (OnToggle != null)
                {
                    OnToggle(this);
                }
            }
        }
    }

    public event System.Action<tk2dUIToggleSpriteItem> OnToggle;

    void Start()
    {
        if (storeInPlayerPrefs) {
            // The stored value overwrites defaultState itself, not only isOn.
            defaultState = playerPrefsValue;
        }
        
        this.isOn = defaultState;
        this.SetState(isOn);
    }

    void OnEnable()
    {
		if (uiItem) {
	        uiItem.OnClick += this.ButtonClick;
	        uiItem.OnDown += this.ButtonDown;
		}
    }

    void OnDisable()
    {
		if (uiItem) {
	        uiItem.OnClick -= this.ButtonClick;
	        uiItem.OnDown -= this.ButtonDown;
		}
    }

    void ButtonClick()
    {
        // Click and down both arrive; activateOnPress picks exactly one of them, so a single tap
        // toggles once.
        if (!activateOnPress)
        {
            ButtonToggle();
        }
    }

    void ButtonDown()
    {
        if (activateOnPress)
        {
            ButtonToggle();
        }
    }

    void ButtonToggle()
    {
        this.isOn = !isOn;
        this.SetState( isOn );
        if (storeInPlayerPrefs) {
            // Written before OnToggle fires, so a listener that reads the preference sees the new
            // value.
            playerPrefsValue = isOn;
        }
        if (OnToggle != null)
        {
            OnToggle(this);
        }
    }
    
    void SetState(bool targetState) {
	    if (targetState) {
            // Uses the texture's name as the sprite name, so the sprite collection needs sprites
            // named after both textures.
            sprite.SetSprite(onStateTexture.name);
        } else {
            sprite.SetSprite(offStateTexture.name);
        }
    }
}

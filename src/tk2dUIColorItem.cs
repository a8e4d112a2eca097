/*
 * Tints a sprite between an up colour and a down colour when its UI item is pressed and let go,
 * either at once or as a timed fade. The press and up handlers only set a start colour and a
 * target in shared fields. A single Colorize coroutine, guarded by internalColoringInProgress,
 * reads those fields each frame, so a press or release during a fade retargets the running fade
 * instead of starting another. When the button cannot be held down, no up handler is attached, and
 * Colorize fades back to the up colour by itself after reaching the down colour.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Takes care of tinting sprites on button down or button up.
/// </summary>
[AddComponentMenu("2D Toolkit/UI/tk2dUIColorItem*")]
public class tk2dUIColorItem : tk2dUIBaseItemControl
{
    [SerializeField] private bool useOnReleaseInsteadOfOnUp = false;
    public bool UseOnReleaseInsteadOfOnUp { get { return useOnReleaseInsteadOfOnUp; } }
    
    public tk2dSprite sprite;
    
    public Color onUpColor = Color.white;
    public Color onDownColor = Color.gray;
    
    public bool canButtonBeHeldDown = true;

    /// <summary>
    /// Timing over which the tinting interpolates from one to the other
    /// </summary>
    public float coloringDuration;
    private bool internalColoringInProgress = false;
    private Color coloringTargetColor;
    private Color coloringStartingColor;
    private float coloringTimeElapsed;

    protected void OnEnable()
    {
		// When uiItem is missing nothing is subscribed, yet the colour below is still reset.
		if (uiItem) {
	        uiItem.OnDown += this.ButtonDown;
	        if (canButtonBeHeldDown) {
	            // Only one of OnRelease and OnUp is used, chosen by the serialized flag.
	            if (useOnReleaseInsteadOfOnUp) {
	                uiItem.OnRelease += this.ButtonUp;
	            } else {
	                uiItem.OnUp += this.ButtonUp;
	            }
	        }
		}
        // Resets to the idle state so a re-enabled button starts untinted.
        internalColoringInProgress = false;
        coloringTimeElapsed = 0f;
        sprite.color = onUpColor;
    }

    protected void OnDisable()
    {
		// Unsubscribes using the flags' current values, so it matches OnEnable only if
		// canButtonBeHeldDown and useOnReleaseInsteadOfOnUp are unchanged since then.
		if (uiItem) {
	        uiItem.OnDown -= this.ButtonDown;
	        if (canButtonBeHeldDown) {
	            if (useOnReleaseInsteadOfOnUp) {
	                uiItem.OnRelease -= this.ButtonUp;
	            } else {
	                uiItem.OnUp -= this.ButtonUp;
	            }
	        }
		}
    }

    // Button down handler
    void ButtonDown()
    {
        if (coloringDuration <= 0f)
        {
            sprite.color = onDownColor;
        }
        else
        {
            // Setting the up colour first makes each fade to the down colour start from the up
            // colour rather than from a half-finished tint.
            sprite.color = onUpColor;
            this.coloringTargetColor = onDownColor;
            this.coloringStartingColor = sprite.color;
            if (!internalColoringInProgress)
            {
                StartCoroutine(this.Colorize());
                internalColoringInProgress = true;
            }
        }
    }

    // Button release handler
    void ButtonUp()
    {
        if (coloringDuration <= 0f)
        {
            sprite.color = onUpColor;
        }
        else
        {
            this.coloringTargetColor = onUpColor;
            this.coloringStartingColor = sprite.color;
            // A running fade keeps its elapsed time and only takes the new ends. For example, with
            // coloringDuration 0.4, a release at 0.3 s retargets the same fade to onUpColor, which
            // it reaches at 0.4 s, only 0.1 s later.
            if (!internalColoringInProgress)
            {
                StartCoroutine(this.Colorize());
                internalColoringInProgress = true;
            }
        }
    }

    private IEnumerator Colorize() 
    {
        coloringTimeElapsed = 0f;
        while (coloringTimeElapsed < coloringDuration) 
        {
            // The elapsed time is added after the yield, so the first frame shows exactly the
            // start colour.
            sprite.color = Color.Lerp(coloringStartingColor, coloringTargetColor, coloringTimeElapsed / coloringDuration);
            yield return null;
            coloringTimeElapsed += tk2dUITime.deltaTime;
        }
        // Snaps to the exact target, since the loop ends before the fraction reaches 1.
        sprite.color = coloringTargetColor;

        internalColoringInProgress = false;
        // Without a held state no up handler runs, so after reaching the down colour the fade
        // chains straight back to onUpColor.
        if (!canButtonBeHeldDown && coloringTargetColor != onUpColor)
        {
            if (coloringDuration <= 0f)
            {
                sprite.color = onUpColor;
            }
            else
            {
                this.coloringTargetColor = onUpColor;
                this.coloringStartingColor = sprite.color;
                StartCoroutine(this.Colorize());
                internalColoringInProgress = true;
            }
        }
    }

    /// <summary>
    /// Used by custom editors to set unstripped references.
    /// </summary>
    public void InternalSetUseOnReleaseInsteadOfOnUp(bool state) {
        useOnReleaseInsteadOfOnUp = state;
    }
}

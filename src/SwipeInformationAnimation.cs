/*
 * Plays a timed swipe hint: the left hand appears and flips between two sprites, then hides, the
 * right hand does the same, and finally the panel deactivates itself. Every step is scheduled with
 * Invoke from OnEnable, so each enable replays the sequence from the start. With the defaults, the
 * left hand shows from 0.4 s to 2.0 s and the right hand from 2.4 s to 4.0 s, when the panel turns
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeInformationAnimation : MonoBehaviour
{
    public Image LeftHand;
    public Image RightHand;

    public float FrameTime = 0.2f;
    public float WaitTime = 0.4f;
    public float MaxTime = 1.2f;

    public Sprite Frame1, Frame2;

    private void Awake()
    {
        DisableLeftHand();
        DisableRightHand();
    }

    private void OnEnable()
    {
        Invoke(nameof(AnimateLeft), WaitTime);
        // The right hand starts after MaxTime plus three WaitTimes, 1.2 + 3 × 0.4 = 2.4 s by
        // default, leaving a 0.4 s gap after the left hand hides at 2.0 s.
        Invoke(nameof(AnimateRight), MaxTime + WaitTime + WaitTime + WaitTime);
    }

	private void DisablePanel()
	{
		gameObject.SetActive(false);
	}

	private void AnimateLeft()
    {
        EnableLeftHand();
        Invoke(nameof(SwitchLeftHandToFrame1), 0);
        // Frames alternate every FrameTime, so four switches cover 0 to 0.6 s after the hand
        // appears, and the last sprite stays until the hand hides.
        Invoke(nameof(SwitchLeftHandToFrame2), FrameTime);
        Invoke(nameof(SwitchLeftHandToFrame1), FrameTime + FrameTime);
        Invoke(nameof(SwitchLeftHandToFrame2), FrameTime + FrameTime + FrameTime);
        Invoke(nameof(DisableLeftHand), MaxTime + WaitTime);
    }

    private void AnimateRight()
    {
        EnableRightHand();
        Invoke(nameof(SwitchRightHandToFrame1), 0);
        Invoke(nameof(SwitchRightHandToFrame2), FrameTime);
        Invoke(nameof(SwitchRightHandToFrame1), FrameTime + FrameTime);
        Invoke(nameof(SwitchRightHandToFrame2), FrameTime + FrameTime + FrameTime);
        Invoke(nameof(DisableRightHand), MaxTime + WaitTime);
		// Deactivating the panel ends the cycle; enabling it again reruns OnEnable and the whole
		// schedule.
		Invoke(nameof(DisablePanel), MaxTime + WaitTime);
    }

    private void SwitchLeftHandToFrame1()
    {
        SwitchSprite(LeftHand, Frame1);
    }

    private void SwitchLeftHandToFrame2()
    {
        SwitchSprite(LeftHand, Frame2);
    }

    private void SwitchRightHandToFrame1()
    {
        SwitchSprite(RightHand, Frame1);
    }

    private void SwitchRightHandToFrame2()
    {
        SwitchSprite(RightHand, Frame2);
    }

    private void EnableLeftHand()
    {
        SetImageState(LeftHand, true);
    }

    private void DisableLeftHand()
    {
        SetImageState(LeftHand, false);
    }

    private void EnableRightHand()
    {
        SetImageState(RightHand, true);
    }

    private void DisableRightHand()
    {
        SetImageState(RightHand, false);
    }
    
    #region States

    /// <summary>
    /// A null image or sprite leaves the image unchanged.
    /// </summary>
    private void SwitchSprite(Image image, Sprite sprite)
    {
        if (image != null && sprite != null)
        {
            image.sprite = sprite;
        }
    }

    private void SetImageState(Image image, bool state)
    {
        if (image != null)
        {
            image.enabled = state;
        }
    }

    #endregion

}

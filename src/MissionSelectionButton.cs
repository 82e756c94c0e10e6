/*
 * Drives one mission tile in a selection list: the owner assigns its position with SetIndex, fills
 * in its name, image, stars, locked and selected state, and listens to OnClicked, which reports
 * that position when the attached UIButton is clicked. The click listener is added in OnEnable and
 * removed in OnDisable, so a disabled tile reports nothing. Locking also turns off the button's
 * interactivity, while selection only shows or hides an image. Two editor context-menu commands
 * fill the image, text and star fields from the child hierarchy, one for the standard tile layout
 * and one for the bonus tile layout.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.UI;

public class MissionSelectionButton : MonoBehaviour
{
    public Text MissionNameLabel;
    public Image Selected;
    public Image Locked;
    public Image MissionImage;
    /// <summary>
    /// Ordered star images; the context-menu setup puts the first, second and third collected-star
    /// images in slots 0 to 2.
    /// </summary>
    public Image[] Stars;

    /// <summary>
    /// Position reported through OnClicked; it stays 0 until SetIndex is called.
    /// </summary>
    private int _index;
    private UIButton _button;
    private bool _isLocked;
    private bool _isSelected;

    public bool IsLocked
    {
        get { return _isLocked; }
    }

    public bool IsSelected
    {
        get { return _isSelected; }
    }

    public event System.Action<int> OnClicked;

    /// <summary>
    /// Looks up the UIButton early so that SetLockedState can change interactivity even if it runs
    /// before OnEnable.
    /// </summary>
    private void Awake()
    {
        if (_button == null)
        {
            _button = GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// Fetches the button again if none is cached yet. Pairing this with the removal in OnDisable
    /// keeps a single listener across repeated enable and disable cycles.
    /// </summary>
    private void OnEnable()
    {
        if (_button == null)
        {
            _button = GetComponent<UIButton>();
        }

        if (_button != null)
        {
            _button.onClick.AddListener(OnClick);
        }
    }

    private void OnDisable()
    {
        if (_button != null)
        {
            _button.onClick.RemoveListener(OnClick);
        }
    }

    /// <summary>
    /// With no subscribers the click is dropped.
    /// </summary>
    private void OnClick()
    {
        if (OnClicked != null)
        {
            OnClicked(_index);
        }
    }

    public void SetIndex(int index)
    {
        _index = index;
    }

    /// <summary>
    /// An index outside the array is ignored, so with three stars an index of 3 or -1 changes
    /// nothing.
    /// </summary>
    public void SetStarsState(int index, bool isEnabled)
    {
        if (Stars == null || Stars.Length == 0)
        {
            return;
        }

        if (index < 0 || index > Stars.Length - 1)
        {
            return;
        }

        Stars[index].enabled = isEnabled;
    }

    public void SetAllStarsState(bool isEnabled)
    {
        if (Stars == null || Stars.Length == 0)
        {
            return;
        }

        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].enabled = isEnabled;
        }
    }

    public void SetMissionName(string name)
    {
        SetLabelText(MissionNameLabel, name);
    }

    public void SetSelectedState(bool isEnabled)
    {
        _isSelected = isEnabled;
        SetImageState(Selected, isEnabled);
    }

    /// <summary>
    /// Sets the flag first and then disables clicking while the tile is locked. If no UIButton was
    /// found, only the flag and the lock image change.
    /// </summary>
    public void SetLockedState(bool isLocked)
    {
        _isLocked = isLocked;

        if (_button != null)
        {
            _button.interactable = !_isLocked;
        }

        SetImageState(Locked, isLocked);
    }

    public void SetMissionImage(Sprite sprite)
    {
        SetImageSprite(MissionImage, sprite);
    }

    private void SetImageSprite(Image image, Sprite sprite)
    {
        if (image != null && image != null)
        {
            image.sprite = sprite;
        }
    }

    private void SetImageState(Image image, bool isEnabled)
    {
        if (image != null)
        {
            image.enabled = isEnabled;
        }
    }

    private void SetLabelText(Text label, string message)
    {
        if (label != null)
        {
            label.text = message;
        }
    }

    /// <summary>
    /// Editor wiring for the standard layout, found by child names. It expects every named child to
    /// exist because each Find result is used directly. Stars is replaced by a new three-slot
    /// array, and the selected image's object is activated so that later visibility depends only on
    /// the Image's enabled flag.
    /// </summary>
    [ContextMenu("Set Values")]
    private void SetValues()
    {
        Image selected = transform.Find("selected").GetComponent<Image>();
        Image locked = transform.Find("locked").GetComponent<Image>();
        Image missionImage = transform.Find("missionImage").transform.Find("image").GetComponent<Image>();
        Text missionNameLabel = transform.Find("missionName").GetComponent<Text>();

        Transform stars = transform.Find("stars");
        Image star1 = stars.Find("star1").Find("starCollected").GetComponent<Image>();
        Image star2 = stars.Find("star2").Find("starCollected").GetComponent<Image>();
        Image star3 = stars.Find("star3").Find("starCollected").GetComponent<Image>();

        if (selected != null)
        {
            Selected = selected;
            Selected.gameObject.SetActive(true);
        }

        if (locked != null)
        {
            Locked = locked;
        }

        if (missionImage != null)
        {
            MissionImage = missionImage;
        }

        if (missionNameLabel != null)
        {
            MissionNameLabel = missionNameLabel;
        }

        Stars = null;
        Stars = new Image[3];

        if (star1 != null)
        {
            Stars[0] = star1;
        }

        if (star2 != null)
        {
            Stars[1] = star2;
        }

        if (star3 != null)
        {
            Stars[2] = star3;
        }

        if (_button == null)
        {
            _button = GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// Editor wiring for the bonus layout. Each child is checked with Unity's object-to-bool test
    /// before use, so a missing child leaves its field as it was. Stars is rebuilt only when a
    /// "stars" child exists. The name label is the first Text found under "bonus", and "border"
    /// serves as the selected image.
    /// </summary>
    [ContextMenu("Set Bonus Values")]
    private void SetBonusValues()
    {
        if (transform.Find("locked"))
        {
            Image locked = transform.Find("locked").GetComponent<Image>();

            if (locked != null)
            {
                Locked = locked;
            }
        }


        if (transform.Find("stars"))
        {
            Transform stars = transform.Find("stars");
            Image star1 = stars.Find("star1").Find("starCollected").GetComponent<Image>();
            Image star2 = stars.Find("star2").Find("starCollected").GetComponent<Image>();
            Image star3 = stars.Find("star3").Find("starCollected").GetComponent<Image>();

            Stars = null;
            Stars = new Image[3];
            if (star1 != null)
            {
                Stars[0] = star1;
            }

            if (star2 != null)
            {
                Stars[1] = star2;
            }

            if (star3 != null)
            {
                Stars[2] = star3;
            }
        }

        if (transform.Find("Image"))
        {
            Image missionImage = transform.Find("Image").GetComponent<Image>();
            if (missionImage != null)
            {
                MissionImage = missionImage;
            }
        }


        if (transform.Find("bonus"))
        {
            Text missionNameLabel = transform.Find("bonus").GetComponentInChildren<Text>();
            if (missionNameLabel != null)
            {
                MissionNameLabel = missionNameLabel;
            }
        }

        if (transform.Find("border"))
        {
            Image selected = transform.Find("border").GetComponent<Image>();

            if (selected != null)
            {
                Selected = selected;
            }
        }

        if (_button == null)
        {
            _button = GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// Lets the lock state be previewed from the component's context menu.
    /// </summary>
    [ContextMenu("Set Locked")]
    private void SetLocked()
    {
        SetLockedState(true);
    }

    [ContextMenu("Set Unlocked")]
    private void SetUnlocked()
    {
        SetLockedState(false);
    }
}

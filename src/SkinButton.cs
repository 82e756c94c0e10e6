using UnityEngine;
using UnityEngine.UI;
using WelbeVel.UI;

/// <summary>
/// One skin slot in the garage. A click on the slot selects its skin; the use button puts it on
/// and only answers while the skin is owned. The list assigns the ID, which is the skin's index.
/// </summary>
public class SkinButton : MonoBehaviour
{
    public UIButton UseButton;
    public Image Selected;
    public Image Used;
    public Image Locked;

    private int _id;
    private UIButton _button;

    public int ID
    {
        get { return _id; }
    }

    public event System.Action<SkinButton> OnSelected;
    public event System.Action<SkinButton> OnUsed;

    private void Awake()
    {
        _button = GetComponent<UIButton>();
    }

    private void OnEnable()
    {
        if (_button != null)
        {
            _button.onClick.AddListener(OnClick);
        }

        if (UseButton != null)
        {
            UseButton.onClick.AddListener(OnUseClick);
        }
    }

    private void OnDisable()
    {
        if (_button != null)
        {
            _button.onClick.RemoveListener(OnClick);
        }

        if (UseButton != null)
        {
            UseButton.onClick.RemoveListener(OnUseClick);
        }
    }

    private void OnClick()
    {
        if (OnSelected != null)
        {
            OnSelected(this);
        }
    }

    private void OnUseClick()
    {
        if (OnUsed != null)
        {
            OnUsed(this);
        }
    }

    public void SetID(int id)
    {
        _id = id;
    }

    /// <summary>
    /// An unowned skin shows its lock, and its use button stops answering.
    /// </summary>
    public void SetOwnedState(bool isOwned)
    {
        if (UseButton != null)
        {
            UseButton.interactable = isOwned;
        }

        SetImageState(Locked, !isOwned);
    }

    public void SetUsedState(bool isUsed)
    {
        SetImageState(Used, isUsed);
    }

    public void SetSelectedState(bool isSelected)
    {
        SetImageState(Selected, isSelected);
    }

    private void SetImageState(Image image, bool isEnabled)
    {
        if (image != null)
        {
            image.enabled = isEnabled;
        }
    }
}

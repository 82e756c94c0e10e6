/*
 * Shows a star-gated lock over a level barrier and reports its state through events. Init sets the
 * display: unlocked barriers hide the lock, star icon and count; locked ones show current/max
 * stars and become unlockable once current reaches max; end barriers hide the star icon and count
 * but keep the lock. OnClick hands the listener the ID and whether unlocking is possible, and
 * Unlock acts only when it is.
 */
using UnityEngine; 
using UnityEngine.UI; 
 
/// <summary>
/// Listeners must subscribe before Init, because Init can raise OnCanBeUnlocked at once. Init
/// also sets ID, by which listeners find the barrier again.
/// </summary>
public class Barrier : MonoBehaviour { 
    #region Public Fields 
    public int ID; 
    #endregion 
 
    #region Events 
    public event System.Action<int, int> OnUnlocked; 
    public event System.Action<int> OnCanBeUnlocked; 
    public event System.Action<int, bool> OnButtonPressed; 
    #endregion 
 
    #region Serialize Fields 
    [SerializeField] 
    private GameObject _lockImage; 
    [SerializeField] 
    private GameObject _starImage; 
    [SerializeField] 
    private Text _starsLabel; 
    #endregion 
 
    #region Constants 
    /// <summary>
    /// Bit flags, combined with | to pick which parts DisableObjects hides.
    /// </summary>
    private const int LockImageValue = 1; 
    private const int StarImageValue = 1 << 1; 
    private const int StarLabelValue = 1 << 2; 
    #endregion 
 
    #region Fields 
    private int _id; 
    private int _maxStars; 
    private int _currentStars; 
    private bool _isUnlocked; 
    private bool _isCanBeUnlocked; 
    private bool _isEndBarrier; 
    #endregion 
 
    #region Public Methods 
    public void Init(int id, int maxStars, int currentStars, bool isUnlocked, bool isEndBarrier) { 
        _id = id; 
        ID = id; 
        _maxStars = maxStars; 
        _currentStars = currentStars; 
        _isUnlocked = isUnlocked; 
        _isEndBarrier = isEndBarrier; 
        // Reset here so an Init repeated on the same barrier starts from a clean state.
        _isCanBeUnlocked = false; 
 
        if (!_isEndBarrier) { 
            if (_isUnlocked) { 
                DisableObjects(LockImageValue | StarImageValue | StarLabelValue); 
            } 
 
            if (!_isUnlocked) { 
                UpdateLabel(_maxStars, _currentStars); 
 
                // For example 5 of 5 or 6 of 5 stars makes it unlockable; 4 of 5 does not.
                if (_currentStars >= _maxStars) { 
                    _isCanBeUnlocked = true; 
                } 
            } 
        } 
 
        // An end barrier never becomes unlockable, so Unlock has no effect on it.
        if (_isEndBarrier) { 
            DisableObjects(StarImageValue | StarLabelValue); 
        } 
 
        if (_isCanBeUnlocked) { 
            CanBeUnlocked(); 
        } 
    } 
 
    public void Unlock() { 
        if (_isCanBeUnlocked) { 
            _isUnlocked = true; 
            _isCanBeUnlocked = false; 
 
            // Unlocking hides every part at once, the same as a barrier created unlocked.
            DisableObjects(LockImageValue | StarImageValue | StarLabelValue); 
 
            Unlocked(_maxStars); 
        } 
    } 
 
    /// <summary>
    /// Returns the star requirement, not the player's current count.
    /// </summary>
    public int Stars { 
        get { 
            return _maxStars; 
        } 
    } 
 
    public bool IsUnlocked { 
        get { 
            return _isUnlocked; 
        } 
    } 
 
    public void OnClick() { 
        if (OnButtonPressed != null) { 
            OnButtonPressed(_id, _isCanBeUnlocked); 
        } 
    } 
    #endregion 
 
    #region Private Methods 
    private void UpdateLabel(int maxStars, int currentStars) { 
        // Current comes first, so 3 of 5 shows "3/5".
        _starsLabel.text = string.Format("{0}/{1}", currentStars, maxStars); 
    } 
 
    private void DisableObjects(int values) { 
        // Each part is hidden only if its bit is set and its reference is assigned.
        if ((values & LockImageValue) == LockImageValue) { 
            if (_lockImage != null) { 
                _lockImage.SetActive(false); 
            } 
        } 
 
        if ((values & StarImageValue) == StarImageValue) { 
            if (_starImage != null) { 
                _starImage.SetActive(false); 
            } 
        } 
 
        if ((values & StarLabelValue) == StarLabelValue) { 
            if (_starsLabel != null) { 
                _starsLabel.enabled = false; 
            } 
        } 
    } 
     
    private void Unlocked(int maxStars) { 
        if (OnUnlocked != null) { 
            OnUnlocked(_id, maxStars); 
        } 
    } 
 
    private void CanBeUnlocked() { 
        if (OnCanBeUnlocked != null) { 
            OnCanBeUnlocked(_id); 
        } 
    } 
    #endregion 
} 

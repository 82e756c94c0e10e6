/*
 * Turns a release of the Escape key, which Unity also reports for the Android back button, into
 * the OnBackButtonPressed UnityEvent, but only while the enabled flag is set. A MenuManager on the
 * same GameObject drives that flag through OnMenuChanged. Reaching the menu whose Id equals
 * _enableAtID turns the flag back on after _delay seconds, and any other menu turns it off at
 * once.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.UI;

public class DeviceBackButton : MonoBehaviour
{
    public UnityEvent OnBackButtonPressed;

    private MenuManager _manager;
    
	[SerializeField]
	private string _enableAtID;

    /// <summary>
    /// Starts true, so back presses work until the first menu change arrives.
    /// </summary>
    private bool _isEnabled = true;

    [SerializeField]
    private float _delay = 0.2f;

    private void OnEnable()
    {
        if (_manager == null)
        {
            // If no MenuManager is found, nothing subscribes and the flag keeps its value; the
            // lookup runs again on the next enable.
            _manager = GetComponent<MenuManager>();
        }

        if (_manager != null)
        {
            _manager.OnMenuChanged += OnMenuChanged;
        }
    }

    private void OnDisable()
    {
        if (_manager != null)
        {
            _manager.OnMenuChanged -= OnMenuChanged;
        }
    }

    private void OnMenuChanged(MenuInfo menuInfo)
    {
        var enable = menuInfo.Id == _enableAtID;
        if (enable)
        {
            // Invoke finds the method by its name, so renaming DelayedEnable stops re-enabling
            // without an error. Presses inside the delay (0.2 s by default) are still ignored if
            // the flag was off.
            this.Invoke("DelayedEnable", _delay);
        }
        if(!enable)
        {
            // Any other menu disables at once and drops a DelayedEnable that is still pending.
            _isEnabled = false;
            this.CancelInvoke("DelayedEnable");
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Onback();
        }
    }

    void Onback()
    {
        if (!this._isEnabled)
            return;

        if (this.OnBackButtonPressed != null)
        {
            this.OnBackButtonPressed.Invoke();
        }
    }

    void DelayedEnable()
    {
        _isEnabled = true;
    }
}

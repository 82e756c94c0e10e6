/*
 * Decides when to open the rate prompt, keeping an allowed flag and a call counter in PlayerPrefs
 * so both survive restarts. Show is allowed only once SetCurrentMission has recorded the mission
 * that matches the configured start mission, and the flag stays set from then on. After that, each
 * Show call advances the counter, fires the prompt once the counter reaches ShowsAfterAmount, and
 * then resets it.
 */
using UnityEngine;
using WelbeVel.Rateme;
using WelbeVel.Common;

public class RateMeController : MonoBehaviour
{
    const string CounterPrefsKey = "RateMeCounter";

    const string IsAllowedPrefsKey = "RateMeAllowedToShow";

    #region Rate Me properties

    [Header("Rate Me Settings")]
    [SerializeField]
    private string _startsAfterMission;
    public string StartsAfterMission
    {
        get { return _startsAfterMission; }
    }

    [SerializeField]
    private int _showsAfterAmount;
    public int ShowsAfterAmount
    {
        get { return _showsAfterAmount; }
    }

    #endregion

    private string _currentMission;

    private int counter
    {
        get { return PlayerPrefs.GetInt(CounterPrefsKey, 0); }
        set { PlayerPrefs.SetInt(CounterPrefsKey, value); }
    }

    private bool isAllowed
    {
        // Stored as 0 or 1 because PlayerPrefs has no bool type, and a missing key reads as false.
        get { return PlayerPrefs.GetInt(IsAllowedPrefsKey, 0) == 0 ? false : true; }
        set { PlayerPrefs.SetInt(IsAllowedPrefsKey, value == false ? 0 : 1); }
    }
    
    #region Public API

    public void SetCurrentMission(string mission)
    {
        _currentMission = mission;
    }

    public void Show()
    {
        //Must be in the mission specified in the settings start after mission
        if (!isAllowed)
        {
            Debug.Log("Show - isAllowed : " + isAllowed);
            isAllowed = CheckIfAllowed();
            Debug.Log("Show - isAllowed (after check) : " + isAllowed);

            if (isAllowed)
            {
                // Seeding the counter at the threshold makes the first allowed call show the
                // prompt at once. With ShowsAfterAmount 3, the counter goes from 3 to 4, passes
                // the check and resets to 0, so three more calls are needed before it reaches 3
                // and shows again.
                counter = ShowsAfterAmount;
                Debug.Log("Show - isAllowed is true so set the counter to showsAfterAmount : " + counter + " || ShowsAfterAmount : " + ShowsAfterAmount);
            }
        }

        if (isAllowed)
        {
            Debug.Log("Show - isAllowed is true - advance the counter by one");
            AdvanceCounter();

            Debug.Log("Show - isAllowed is true - check the counter");
            if (CheckCounter())
            {
                Debug.Log("Show - CheckCounter counter is equals or over " + ShowsAfterAmount);
                CallRateMe();
                Debug.Log("Show - CallRateMe");

                ResetCounter();
                Debug.Log("Show - ResetCounter back to zero");
            }
        }
    }

    #endregion

    private bool CheckIfAllowed()
    {
        return _currentMission == _startsAfterMission;
    }

    private void AdvanceCounter()
    {
        counter++;
    }

    private bool CheckCounter()
    {
        // A threshold of zero or less makes every allowed call pass.
        return counter >= ShowsAfterAmount;
    }

    private void ResetCounter()
    {
        counter = 0;
    }

    private void CallRateMe()
    {
        Singleton<RatemeHandler>.Instance.ShowNow();
    }
}

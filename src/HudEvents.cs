/*
 * Connects the HUD buttons to the event system in both directions. The public button and screen
 * methods only create an event object and pass it to RaiseEvent. The handlers registered in
 * OnEnable receive those events and invoke the matching inspector UnityEvent, so inspector
 * reactions run when an event is received, not directly from the button method. The registrations
 * exist only between OnEnable and OnDisable.
 */
using UnityEngine.Events;
using WelbeVel.Events.Impl;

public class HudEvents : EventController
{
    /// <summary>
    /// A concrete serializable subclass, so Unity can show and save a UnityEvent with a
    /// MissionComplete argument in the inspector, because a generic UnityEvent&lt;T&gt; field is
    /// not serialized directly.
    /// </summary>
    [System.Serializable]
    public class MissionCompleteScreenEvent : UnityEvent<MissionComplete> { }

    public UnityEvent OnPauseButtonPressed;
    public UnityEvent OnResumeButtonPressed;
    public UnityEvent OnHelpeButtonPressed;
    public UnityEvent OnCameraButtonPressed;
    public UnityEvent OnNextButtonPressed;
    public UnityEvent OnHomeButtonPressed;
    public UnityEvent OnRestartButtonPressed;
    public MissionCompleteScreenEvent OnShowMissionCompleteScreen;
    public UnityEvent OnHideMissionCompleteScreen;

    /// <summary>
    /// base.OnEnable runs before the nine AddListener calls. Each AddListener here has a matching
    /// RemoveListener in OnDisable with the same method group, so a handler added or removed in
    /// only one of the two places breaks that pairing.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        AddListener<OnPauseEvent>(OnPause);
        AddListener<OnResumeEvent>(OnResume);
        AddListener<OnHelpEvent>(OnHelp);
        AddListener<OnCameraEvent>(OnCamera); 
        AddListener<OnNextEvent>(OnNext);
        AddListener<OnHomeEvent>(OnHome);
        AddListener<OnRestartEvent>(OnRestart);
        AddListener<OnShowMissionCompleteEvent>(OnShowMissionComplete);
        AddListener<OnHideMissionCompleteEvent>(OnHideMissionComplete);
    }

    void OnDisable()
    {
        RemoveListener<OnPauseEvent>(OnPause);
        RemoveListener<OnResumeEvent>(OnResume);
        RemoveListener<OnHelpEvent>(OnHelp);
        RemoveListener<OnCameraEvent>(OnCamera);
        RemoveListener<OnNextEvent>(OnNext);
        RemoveListener<OnHomeEvent>(OnHome);
        RemoveListener<OnRestartEvent>(OnRestart);
        RemoveListener<OnShowMissionCompleteEvent>(OnShowMissionComplete);
        RemoveListener<OnHideMissionCompleteEvent>(OnHideMissionComplete);
    }

    public void PauseButtonPressed()
    {
        this.RaiseEvent(new OnPauseEvent());
    }

    public void ResumeButtonPressed()
    {
        this.RaiseEvent(new OnResumeEvent());
    }

    public void HelpButtonPressed()
    {
        this.RaiseEvent(new OnHelpEvent());
    }

    public void CameraButtonPressed()
    {
        this.RaiseEvent(new OnCameraEvent());
    }

    public void NextButtonPressed()
    {
        this.RaiseEvent(new OnNextEvent());
    }

    public void HomeButtonPressed()
    {
        this.RaiseEvent(new OnHomeEvent());
    }

    public void RestartButtonPressed()
    {
        this.RaiseEvent(new OnRestartEvent());
    }

    /// <summary>
    /// Raises OnMissionQuestInformationCompleteEvent, which this class does not listen for, so none
    /// of its UnityEvents react to it.
    /// </summary>
    public void QuestInformationComplete()
    {
        this.RaiseEvent(new OnMissionQuestInformationCompleteEvent());
    }

    /// <summary>
    /// The MissionComplete object travels inside the event and is handed on unchanged to
    /// OnShowMissionCompleteScreen.
    /// </summary>
    public void ShowMissionCompleteScreen(MissionComplete missionComplete)
    {
        this.RaiseEvent(new OnShowMissionCompleteEvent(missionComplete));
    }

    public void HideMissionCompleteScreen()
    {
        this.RaiseEvent(new OnHideMissionCompleteEvent());
    }

    /// <summary>
    /// Every handler ignores its event argument except OnShowMissionComplete, and each skips the
    /// invoke when its UnityEvent field is null.
    /// </summary>
    private void OnPause(OnPauseEvent e)
    {
        if (OnPauseButtonPressed != null)
        {
            OnPauseButtonPressed.Invoke();
        }
    }

    private void OnResume(OnResumeEvent e)
    {
        if (OnResumeButtonPressed != null)
        {
            OnResumeButtonPressed.Invoke();
        }
    }

    private void OnHelp(OnHelpEvent e)
    {
        if (OnHelpeButtonPressed != null)
        {
            OnHelpeButtonPressed.Invoke();
        }
    }

    private void OnCamera(OnCameraEvent e)
    {
        if (OnCameraButtonPressed != null)
        {
            OnCameraButtonPressed.Invoke();
        }
    }

    private void OnNext(OnNextEvent e)
    {
        if (OnNextButtonPressed != null)
        {
            OnNextButtonPressed.Invoke();
        }
    }

    private void OnHome(OnHomeEvent e)
    {
        if (OnHomeButtonPressed != null)
        {
            OnHomeButtonPressed.Invoke();
        }
    }

    private void OnRestart(OnRestartEvent e)
    {
        if (OnRestartButtonPressed != null)
        {
            OnRestartButtonPressed.Invoke();
        }
    }

    private void OnShowMissionComplete(OnShowMissionCompleteEvent e)
    {
        if (OnShowMissionCompleteScreen != null)
        {
            OnShowMissionCompleteScreen.Invoke(e.MissionComplete);
        }
    }

    private void OnHideMissionComplete(OnHideMissionCompleteEvent e)
    {
        if (OnHideMissionCompleteScreen != null)
        {
            OnHideMissionCompleteScreen.Invoke();
        }
    }
}

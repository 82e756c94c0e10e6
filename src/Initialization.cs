/*
 * Drives the startup screen through three states of a StateMachine that calls the Begin_ and
 * Update_ methods by name. The logo phase fills the slider to 0.6 over logoTime seconds. The scene
 * at build index 1 then loads asynchronously with activation held back while the bar fills the
 * rest, and finally activation is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using WelbeVel.Common;

public class Initialization : MonoBehaviour {

    public const int DEFAULT_SCENE_INDEX = 1;

    public float logoTime;
    public Slider slider;

    private float loadCounter = 0;
    private AsyncOperation async;
    public UnityEvent onAuthenticate;

    private StateMachine<State> state;

    public enum State
    {
        ShowLogo,
        LoadScene,
        StartScene,
    }

    void Awake()
    {
        state = new StateMachine<State>(this);
    }

    void Update()
    {
        state.Update();
    }

    void Start()
    {
        state.SetState(State.ShowLogo);
        Singleton<AnalyticsManager>.Instance.CreateScreen("Game Started Up");
    }

    void Update_ShowLogo()
    {
        loadCounter += Time.deltaTime;
        if (slider != null)
            slider.value = Mathf.Min(loadCounter / logoTime, 1f) * 0.6f;

        if(loadCounter > logoTime)
        {
            state.SetState(State.LoadScene);
        }
    }

    void Begin_LoadScene()
    {
            // With activation held back, Unity's progress stalls near 0.9, so the coroutine waits
            // for 0.85 rather than 1.
            async = SceneManager.LoadSceneAsync(DEFAULT_SCENE_INDEX);
            async.allowSceneActivation = false;
            
            StartCoroutine(LoadSceneByIndex());
    }

    IEnumerator LoadSceneByIndex()
    {
        while (async.progress < 0.85f)
        {
            // Maps load progress onto the last 40% of the bar: progress 0.5 gives 0.6 + 0.5 × 0.4
            // = 0.8.
            var progress = 0.6f + (async.progress * 0.4f);
            if (slider != null)
                slider.value = progress;
            yield return null;
        }

        // Once progress passes the threshold, this switches state, and Begin_StartScene sets the
        // bar to 1 and lets the scene activate.
        state.SetState(State.StartScene);
    }

    void Begin_StartScene()
    {
        if (slider != null)
            slider.value = 1f;

        async.allowSceneActivation = true;
    }
}

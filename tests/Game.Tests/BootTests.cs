/*
 * These tests check start-up and its helpers. Initialization fills the loading slider over
 * logoTime and reports a screen view, then activates the scene at build index 1. StateMachine
 * calls an owner's private Begin_, Update_ and End_ methods by state name. AnalyticsManager sends
 * one event to both GoogleAnalyticsV4 and Unity Analytics, and keeps doing so after the menu scene
 * loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BootTests : EngineTest
    {
        [Fact]
        public void StartUpFillsTheSliderThenActivatesTheMenu()
        {
            var analytics = Make<GoogleAnalyticsV4>();
            Slider slider = Make<Slider>();
            var shown = new List<float>();
            slider.onValueChanged.AddListener(shown.Add);
            Make<Initialization>(setup: i => { i.logoTime = 3f; i.slider = slider; });

            // The test expects 0.3 after 1.5 s of the 3 s logo time, not 1.5 / 3 = 0.5.
            Engine.Run(1.5f, 0.1f);
            Assert.Equal(0.3f, slider.value, 3);
            Assert.Contains("Screen Game Started Up", analytics.Calls);
            // The 10 s cap ends the loop if the slider never fills. Each frame also checks that
            // the scene has not switched early.
            while (slider.value < 1f && Time.time < 10f)
            {
                Engine.Frame(0.1f);
                Assert.NotEqual(1, SceneManager.GetActiveScene().buildIndex);
            }
            // The switch is expected one frame after the slider reaches 1.
            Engine.Frame(0.1f);

            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            // Sorted equals as reported, so the values only rose. The 0.6 entry shows that a
            // middle step was passed to listeners.
            Assert.Equal(shown.OrderBy(v => v), shown);
            Assert.Contains(0.6f, shown);
        }

        [Fact]
        public void StateMachineRunsBeginAndEndHandlersOncePerChange()
        {
            var owner = new StateOwner();
            var machine = new StateMachine<StateOwner.Phase>(owner);
            machine.SetState(StateOwner.Phase.A);
            // A repeated SetState for the same state must not run Begin_A again.
            machine.SetState(StateOwner.Phase.A);
            machine.SetState(StateOwner.Phase.B);
            // Changing to B runs End_A before Begin_B. Update then calls only the current state's
            // Update_B.
            machine.Update();
            Assert.Equal("BeginA EndA BeginB UpdateB", string.Join(" ", owner.Log));
        }

        [Fact]
        public void AnalyticsEventGoesToBothServices()
        {
            var analytics = Make<GoogleAnalyticsV4>();
            // Analytics.Calls is static and outlives other tests, so it is emptied before this
            // check.
            Analytics.Calls.Clear();
            AnalyticsManager manager = WelbeVel.Common.Singleton<AnalyticsManager>.Instance;
            manager.CreateEvent("Level", "Start");
            Assert.Contains("Event Level/Start//0", analytics.Calls);
            Assert.Contains("CustomEvent Level Level=Start", Analytics.Calls);
        }

        [Fact]
        public void TrackerKeepsRecordingEventsInTheMenuScene()
        {
            var analytics = Make<GoogleAnalyticsV4>();
            // The extra frame lets the scene load take effect before the event is sent.
            SceneManager.LoadScene(Initialization.DEFAULT_SCENE_INDEX);
            Engine.Frame(0.1f);
            AnalyticsManager.Instance.CreateEvent("Menu", "Opened");
            Assert.Contains("Event Menu/Opened//0", analytics.Calls);
        }

        /// <summary>
        /// The handlers are private and have no callers, so they are reached only through the
        /// machine's name lookup.
        /// </summary>
        public class StateOwner
        {
            public readonly System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();

            public enum Phase
            {
                A,
                B
            }

            private void Begin_A()
            {
                Log.Add("BeginA");
            }

            private void End_A()
            {
                Log.Add("EndA");
            }

            private void Begin_B()
            {
                Log.Add("BeginB");
            }

            private void Update_B()
            {
                Log.Add("UpdateB");
            }
        }
    }
}

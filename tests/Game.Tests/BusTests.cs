/*
 * These tests check HudEvents as a broadcast bus. A raise on one component reaches the listeners
 * of every enabled HudEvents, skips disabled and destroyed ones, and does nothing when there are
 * no listeners.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BusTests : EngineTest
    {
        [Fact]
        public void HudButtonReachesEveryEnabledHud()
        {
            HudEvents first = Make<HudEvents>("HUD 1");
            HudEvents second = Make<HudEvents>("HUD 2");
            HudEvents disabled = Make<HudEvents>("HUD 3");
            disabled.enabled = false;
            int pauses = 0;
            MissionComplete shown = null;
            first.OnPauseButtonPressed.AddListener(() => pauses++);
            second.OnPauseButtonPressed.AddListener(() => pauses++);
            // A wrongly reached disabled HUD would add 100, which would show at once in the count
            // of 2.
            disabled.OnPauseButtonPressed.AddListener(() => pauses += 100);
            second.OnShowMissionCompleteScreen.AddListener(m => shown = m);

            first.PauseButtonPressed();
            var payload = new MissionComplete("a", "b", "c", null, true, false, true);
            first.ShowMissionCompleteScreen(payload);

            Assert.Equal(2, pauses);
            // Same means the listener got the very payload object that was raised.
            Assert.Same(payload, shown);
        }

        [Fact]
        public void DestroyedHudGetsNothingAndRaiseWithoutListenersDoesNothing()
        {
            HudEvents hud = Make<HudEvents>();
            int restarts = 0;
            hud.OnRestartButtonPressed.AddListener(() => restarts++);
            // This raise has no listeners and must simply pass.
            hud.HideMissionCompleteScreen();

            // DestroyImmediate removes the HUD at once, so the raise from a new HudEvents finds it
            // already gone.
            Object.DestroyImmediate(hud.gameObject);
            Make<HudEvents>().RestartButtonPressed();

            Assert.Equal(0, restarts);
        }
    }
}

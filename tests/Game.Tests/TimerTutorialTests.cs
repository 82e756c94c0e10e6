using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TimerTutorialTests : EngineTest
    {
        [Fact]
        public void TimerCountsItsTicksAndReportsStartedCountingCompleted()
        {
            var states = new List<TimerState>();
            Timer timer = Make<Timer>(setup: t => { t.OnTimerStateChanged = new TimerStateChanged(); t.OnTimerStateChanged.AddListener(states.Add); });

            timer.StartTimer(0.5f, 3);
            Engine.Run(1.1f, 0.1f);
            Assert.Equal(2, timer.Count);
            Assert.Equal(new[] { TimerState.Started, TimerState.Counting }, states);

            Engine.Run(0.5f, 0.1f);
            Assert.Equal(new[] { TimerState.Started, TimerState.Counting, TimerState.Completed }, states);
            Assert.Equal(0, timer.Count);
            Assert.False(timer.IsCounting);
        }

        [Fact]
        public void TimerStoppedAndStartedAgainCountsOnce()
        {
            var states = new List<TimerState>();
            Timer timer = Make<Timer>(setup: t => { t.OnTimerStateChanged = new TimerStateChanged(); t.OnTimerStateChanged.AddListener(states.Add); });

            timer.StartTimer(1f, 2);
            Engine.Run(0.5f, 0.1f);
            timer.StopTimer();
            timer.StartTimer();
            Engine.Run(1.2f, 0.1f);
            Assert.Equal(1, timer.Count);
            Engine.Run(1f, 0.1f);
            Assert.Single(states, TimerState.Completed);
        }
    }
}

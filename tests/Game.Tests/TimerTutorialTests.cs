using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WelbeVel.UI;
using Xunit;

namespace Game.Tests
{
    public class TimerTutorialTests : EngineTest
    {
        [Fact]
        public void TimerCountsItsTicksAndReportsStartedCountingCompleted()
        {
            var states = new List<TimerState>();
            Timer timer = Make<Timer>();
            timer.OnTimerStateChanged.AddListener(states.Add);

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
        public void TutorialOpensItsMenuAtMissionStartAndTheArrowFinishesAfterItsTime()
        {
            MissionManager mission = Make<MissionManager>();
            var tutorialRect = new GameObject("Tutorial");
            tutorialRect.SetActive(false);
            Make<MenuManager>("Menus", m => m.Menus.Add(new MenuInfo { Name = "Tutorial", MenuRect = tutorialRect.AddComponent<RectTransform>(), MenuOpen = new UnityEvent() }));
            Make<ShowTutorial>(setup: t => { t.MenuName = "Tutorial"; t.ShowArrowTutorial = true; });
            ArcadeSlider slider = Make<ArcadeSlider>();
            var nextArrow = new GameObject("Next arrow");
            nextArrow.SetActive(false);
            ArrowTutorial arrow = Make<ArrowTutorial>(setup: a => { a.ArcadeSlider = slider; a.MaxTime = 1f; a.NextArrow = new[] { nextArrow }; });
            bool finished = false;
            arrow.FinishedEvent.AddListener(f => finished = f);

            Engine.Frame(0.1f);
            mission.QuestInfoComplete();
            Engine.Frame(0.1f);
            Assert.True(tutorialRect.activeSelf);

            Engine.Run(1f, 0.1f);
            slider.value = 1f;
            Engine.Run(0.9f, 0.1f);
            Assert.False(finished);
            Engine.Run(0.2f, 0.1f);
            Assert.True(finished);
            Assert.True(nextArrow.activeSelf);
            Assert.False(arrow.gameObject.activeSelf);
        }

        [Fact]
        public void ArrowTutorialStaysHiddenWithoutATutorialAskingForIt()
        {
            Make<ShowTutorial>(setup: t => t.ShowArrowTutorial = false);
            ArrowTutorial arrow = Make<ArrowTutorial>(setup: a => a.ArcadeSlider = Make<ArcadeSlider>());

            Engine.Frame(0.1f);
            Assert.False(arrow.gameObject.activeSelf);
        }

        [Fact]
        public void TimerStoppedAndStartedAgainCountsOnce()
        {
            var states = new List<TimerState>();
            Timer timer = Make<Timer>();
            timer.OnTimerStateChanged.AddListener(states.Add);

            timer.StartTimer(1f, 2);
            Engine.Run(0.5f, 0.1f);
            timer.StopTimer();
            timer.StartTimer();
            Engine.Run(1.2f, 0.1f);
            Assert.Equal(1, timer.Count);
            Engine.Run(1f, 0.1f);
            Assert.Single(states, TimerState.Completed);
        }

        [Fact]
        public void UITimerShowsTheElapsedTimeWhileRunning()
        {
            UITimer timer = Make<UITimer>(setup: t => t.gameObject.AddComponent<Text>());
            Text label = timer.GetComponent<Text>();
            var formatted = new List<string>();
            timer.OnFormattedElapsed.AddListener(formatted.Add);

            Engine.Frame(0.5f);
            Assert.Equal("00:00", label.text);
            timer.RaiseEvent(new StartTimerEvent());
            Engine.Run(65.5f, 0.5f);
            Assert.Equal("01:05", label.text);
            timer.RaiseEvent(new StopTimerEvent());
            Engine.Run(5f, 0.5f);
            Assert.Equal("01:05", label.text);
            Assert.Equal("01:05", formatted[formatted.Count - 1]);

            timer.RaiseEvent(new ResetTimerEvent());
            timer.RaiseEvent(new StartTimerEvent());
            Engine.Frame(1f);
            Assert.Equal("00:01", label.text);
        }

        [Fact]
        public void ParkTimerCompletesAfterItsTicksUnlessTheCarLeavesTheSpot()
        {
            int completed = 0;
            ParkTimer timer = Make<ParkTimer>(setup: t => t.onComplete = () => completed++);

            timer.StartTimer();
            Engine.Run(2f, 0.5f);
            timer.WrongParking();
            Engine.Run(2f, 0.5f);
            Assert.Equal(0, completed);

            timer.StartTimer();
            Engine.Run(3f, 0.5f);
            Assert.Equal(1, completed);
            Assert.False(timer.isCounting);
        }

        [Fact]
        public void SwipeHintShowsTheLeftHandThenTheRightAndHidesThePanel()
        {
            Sprite frame1 = new Sprite(), frame2 = new Sprite();
            SwipeInformationAnimation swipe = Make<SwipeInformationAnimation>(setup: s =>
            {
                s.LeftHand = new GameObject("Left").AddComponent<Image>();
                s.RightHand = new GameObject("Right").AddComponent<Image>();
                s.Frame1 = frame1;
                s.Frame2 = frame2;
            });
            Assert.False(swipe.LeftHand.enabled);

            Engine.Frame(0f);
            Engine.Run(0.5f, 0.05f);
            Assert.True(swipe.LeftHand.enabled);
            Assert.Same(frame1, swipe.LeftHand.sprite);
            Engine.Run(0.2f, 0.05f);
            Assert.Same(frame2, swipe.LeftHand.sprite);
            Engine.Run(1.4f, 0.05f);
            Assert.False(swipe.LeftHand.enabled);
            Assert.False(swipe.RightHand.enabled);
            Engine.Run(0.4f, 0.05f);
            Assert.True(swipe.RightHand.enabled);
            Engine.Run(1.6f, 0.05f);
            Assert.False(swipe.gameObject.activeSelf);
        }

        [Fact]
        public void TweenYoyoMovesToTheOffsetAndBack()
        {
            TweenYoyo yoyo = Make<TweenYoyo>(setup: y => { y.EaseType = Ease.Linear; y.transform.localPosition = new Vector3(1f, 2f, 0f); });

            Engine.Frame(0.1f);
            Engine.Run(0.5f, 0.1f);
            Assert.Equal(2.5f, yoyo.transform.localPosition.y, 3);
            Engine.Run(1f, 0.1f);
            Assert.Equal(2.5f, yoyo.transform.localPosition.y, 3);
            Engine.Run(0.5f, 0.1f);
            Assert.Equal(2f, yoyo.transform.localPosition.y, 3);
            Assert.Equal(1f, yoyo.transform.localPosition.x, 3);
        }
    }
}

namespace WelbeVel.Timers
{
    using System;
    using UnityEngine;
    using WelbeVel.Events.Impl;

    /// <summary>
    /// Elapsed-time timer. It starts, stops and resets through its methods or the bus's
    /// StartTimerEvent, StopTimerEvent and ResetTimerEvent, and reports on the bus and through its
    /// UnityEvents. While running it counts the frame time and keeps the elapsed time as mm:ss.
    /// </summary>
    public class TimerBase : EventController
    {
        public TimerStartedEvent OnStarted = new TimerStartedEvent();
        public TimerStoppedEvent OnStopped = new TimerStoppedEvent();
        public TimerResetEvent OnReset = new TimerResetEvent();
        public TimerElapsedTimeEvent OnElapsed = new TimerElapsedTimeEvent();
        public TimerFormattedElapsedTimeEvent OnFormattedElapsed = new TimerFormattedElapsedTimeEvent();

        protected string _formattedCurrentTime = string.Empty;

        private float _elapsedSeconds;
        private bool _running;

        public TimeSpan Elapsed
        {
            get { return TimeSpan.FromSeconds(_elapsedSeconds); }
        }

        protected override void OnEnable()
        {
            AddListener<StartTimerEvent>(OnStartTimer);
            AddListener<StopTimerEvent>(OnStopTimer);
            AddListener<ResetTimerEvent>(OnResetTimer);
        }

        protected virtual void OnDisable()
        {
            RemoveListener<StartTimerEvent>(OnStartTimer);
            RemoveListener<StopTimerEvent>(OnStopTimer);
            RemoveListener<ResetTimerEvent>(OnResetTimer);
        }

        /// <summary>
        /// Starting a running timer does nothing; a stopped timer goes on from where it stopped.
        /// </summary>
        public void StartTimer()
        {
            if (_running)
            {
                return;
            }

            _running = true;
            RaiseEvent(new StartedTimerEvent(Elapsed));
            OnStarted.Invoke(Elapsed);
        }

        public void StopTimer()
        {
            if (!_running)
            {
                return;
            }

            _running = false;
            RaiseEvent(new StoppedTimerEvent(Elapsed));
            OnStopped.Invoke(Elapsed);
        }

        /// <summary>
        /// Sets the elapsed time back to zero; a running timer keeps running.
        /// </summary>
        public void ResetTimer()
        {
            _elapsedSeconds = 0f;
            _formattedCurrentTime = Format(Elapsed);
            RaiseEvent(new ResettedTimerEvent());
            OnReset.Invoke();
        }

        protected virtual void Update()
        {
            if (!_running)
            {
                return;
            }

            _elapsedSeconds += Time.deltaTime;
            _formattedCurrentTime = Format(Elapsed);

            RaiseEvent(new ElapsedTimerEvent(Elapsed));
            RaiseEvent(new FormattedElapsedTimerEvent(_formattedCurrentTime));
            OnElapsed.Invoke(Elapsed);
            OnFormattedElapsed.Invoke(_formattedCurrentTime);
        }

        /// <summary>
        /// Whole minutes and seconds, for example 65.7 s as 01:05.
        /// </summary>
        private static string Format(TimeSpan time)
        {
            return string.Format("{0:00}:{1:00}", (int)time.TotalMinutes, time.Seconds);
        }

        private void OnStartTimer(StartTimerEvent e)
        {
            StartTimer();
        }

        private void OnStopTimer(StopTimerEvent e)
        {
            StopTimer();
        }

        private void OnResetTimer(ResetTimerEvent e)
        {
            ResetTimer();
        }
    }
}

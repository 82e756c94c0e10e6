/*
 * Declares a timer contract whose start overloads take an optional delay and maximum count, plus
 * the states a timer can report.
 */
using UnityEngine;

public interface ITimer
{
    float Delay { get; }
    int MaxCount { get; }
    int Count { get; }

    bool IsCounting { get; }

    void StartTimer();
    void StartTimer(float delay);

    void StartTimer(int maxCount);
    void StartTimer(float delay, int maxCount);

    void StopTimer();
}

public enum TimerState
{
    None,
    Started,
    Stopted,
    Counting,
    Completed
}

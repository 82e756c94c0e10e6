/*
 * A coroutine timer that raises Count by one every Delay seconds until it reaches MaxCount. It
 * reports Started, Counting, Completed or Stopted through OnTimerStateChanged. The StartTimer
 * overloads fill any missing arguments from the current fields; with a delay of 1 and a max count
 * of 3, Completed follows about three seconds after Started.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Timer : MonoBehaviour, ITimer
{
	public const float DefaultDelay = 1f;
	public const int DefaultMaxCount = 3;
	[SerializeField] protected float _delay = DefaultDelay;
	[SerializeField] protected int _maxCount = DefaultMaxCount;
	protected int _count;
	protected bool _isCounting;
	private Coroutine _counting;
	public TimerStateChanged OnTimerStateChanged;

	public float Delay => _delay;
	public int MaxCount => _maxCount;
	public int Count => _count;
	public bool IsCounting => _isCounting;

	public virtual void StartTimer()
	{
		StartTimer(_delay, _maxCount);
	}

	public virtual void StartTimer(float delay)
	{
		StartTimer(delay, _maxCount);
	}

	public virtual void StartTimer(int maxCount)
	{
		StartTimer(_delay, maxCount);
	}

	public virtual void StartTimer(float delay, int maxCount)
	{
		SetDelay(delay);
		SetMaxCount(maxCount);
		// A call made while counting still stores the new delay and max count, and the running
		// loop reads them on its next pass. However, no second coroutine starts and Started is not
		// raised again.
		if (!_isCounting)
		{
			_isCounting = true;
			StateChanged(TimerState.Started);
			_counting = StartCoroutine(Counting());
		}
	}

	public virtual void StopTimer()
	{
		_isCounting = false;
		_count = 0;
		if (_counting != null)
		{
			StopCoroutine(_counting);
			_counting = null;
		}
		// Stopted is raised even when no count was running.
		StateChanged(TimerState.Stopted);
	}

	protected virtual IEnumerator Counting()
	{
		StateChanged(TimerState.Counting);
		while (_count < _maxCount)
		{
			if (!_isCounting)
			{
				_count = 0;
				yield break;
			}

			yield return new WaitForSeconds(_delay);
			_count++;
		}

		// The count is reset before Completed is raised, and the timer can start again. With a max
		// count of zero, Completed follows Counting in the same frame.
		_count = 0;
		_isCounting = false;
		StateChanged(TimerState.Completed);
	}

	protected virtual void SetDelay(float delay)
	{
		// Negative values fall back to the defaults; zero is kept.
		if (delay < 0)
		{
			delay = DefaultDelay;
		}

		_delay = delay;
	}

	protected virtual void SetMaxCount(int maxCount)
	{
		if (maxCount < 0)
		{
			maxCount = DefaultMaxCount;
		}

		_maxCount = maxCount;
	}

	protected virtual void StateChanged(TimerState state)
	{
		OnTimerStateChanged?.Invoke(state);
	}
}

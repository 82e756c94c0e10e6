/*
 * A serializable UnityEvent that carries a TimerState, so listeners can be wired in the inspector.
 */
using System;
using UnityEngine.Events;


[Serializable]
public class TimerStateChanged : UnityEvent<TimerState>
{

}

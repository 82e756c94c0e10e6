/*
 * Runs a parking countdown in a coroutine: it counts maxCount ticks, delay seconds apart, then
 * resets and calls onComplete. StartTimer ignores calls while a countdown runs. StopTimer,
 * WrongParking and disabling cancel the run and reset the count.
 */
using System.Collections;
using System;
using UnityEngine;
public class ParkTimer : MonoBehaviour
{
    public float delay = 1.0f;     
    public Action onComplete;
    public int maxCount = 3;
    
    /// <summary>
    /// Optional tick sound
    /// </summary>
    public AudioClip tickSound;

    /// <summary>
    /// Optional countdown completed sound
    /// </summary>
    public AudioClip completeSound;

    public bool isCounting { get; protected set; }
    protected Vector3 oldScale;
    public int count;
    private Coroutine countDownRoutine;
    
    public virtual void StartTimer()
    {
        if (!isCounting)
        {
            // With the defaults, that is 3 ticks of 1 second, so onComplete runs about 3 seconds
            // after the start.
            countDownRoutine = StartCoroutine(CountDown());
            isCounting = true;
        }
    }

    public virtual void WrongParking()
    {
        StopTimer();
    }

    public virtual void StopTimer()
    {
        isCounting = false;
        count = 0;
        if (countDownRoutine != null)
        {
            StopCoroutine(countDownRoutine);
            countDownRoutine = null;
        }
        
    }

    protected virtual void OnDisable()
    {
        StopTimer();
    }

    protected virtual IEnumerator CountDown()
    {
        while(count < maxCount)
        {
            yield return new WaitForSeconds(delay);
            count++;
        }
        // The count and flag are reset before onComplete runs, so the callback can start a new
        // countdown.
        count = 0;
        isCounting = false;
        if ( onComplete != null)
        {  
            onComplete();  
        }
    }
    


}

/*
 * A modifier that counts down only while it is active. When time runs out, it reports failure once
 * and switches itself off.
 */
using UnityEngine;

public class TimeLimitModifier : MissionModifier
{
    [SerializeField] private float totalTimeSeconds;
    [SerializeField] private float remainingTime;


    public override bool Validate()
    {
        // A remaining time of exactly 0 still passes here, even though Update has already reported
        // failure at that value.
        return remainingTime >= 0;
    }

    private void Start()
    {
        remainingTime = totalTimeSeconds;
    }

    private void Update()
    {
        if (_Active)
        {
            remainingTime -= Time.deltaTime;

            if (remainingTime <= 0)
            {
                OnModifierFailed();
                SetModifierInactive();
            }
        }
    }

}

/*
 * A time-based bonus objective that loses a star each time elapsed time passes one of its
 * thresholds. Time arrives as an ElapsedTimerEvent on StarCounterEvents, or through a direct
 * OnTick call, and is kept in stamp. Every check compares that time with the three star
 * conditions. The objective completes when the IBonusObjectiveHandler on the same object raises
 * FinishHandler.
 */
using UnityEngine;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class BonusObjective : MissionObjective
{
    public bool AlwaysRewardStarOne;
    public bool AlwaysRewardStarTwo;
    public bool AlwaysRewardStarThree;

    public float StarOneCondition;
    public float StarTwoCondition;
    public float StarThreeCondition;

    IResultGetter resultGetter;
    IBonusObjectiveHandler objectiveHandler;
    StarCounterEvents starCounterEventHandler;
    StarRewardBinder srb;

    float stamp;
    /// <summary>
    /// Holds one flag per threshold, so each star is taken away at most once, however many ticks
    /// pass it.
    /// </summary>
    bool[] checks = new bool[3];

    protected override void Init()
    {
        base.Init();
        // StarCounterEvents must be on the same object, because it is used below without a null
        // check; the objective handler and StarRewardBinder are optional.
        starCounterEventHandler = GetComponent<StarCounterEvents>();

        resultGetter = GetComponent<IResultGetter>();

        objectiveHandler = GetComponent<IBonusObjectiveHandler>();

        srb = GetComponent<StarRewardBinder>();

        if (objectiveHandler != null)
            objectiveHandler.FinishHandler += OnFinish;

        // The HUD's timer in the UI scene reaches the bonus through the bus.
        starCounterEventHandler.AddListener<ElapsedTimerEvent>(OnElapsed);
    }

    void OnElapsed(ElapsedTimerEvent e)
    {
        OnTick((float)e.Time.TotalSeconds);
    }

    void OnFinish()
    {
        // Unsubscribes first, so a later FinishHandler call does not reach SetToComplete again.
        objectiveHandler.FinishHandler -= OnFinish;
        SetToComplete();
    }


    public void OnTick(float time)
    {
        stamp = time;
        ValidateTime(time);
    }

    /// <summary>
    /// Each threshold is checked on its own, so one call can drop several stars. With thresholds
    /// 30, 60 and 90, a time of 70 deactivates stars 0 and 1 on StarCounterEvents. It also marks
    /// stars 1 and 2 false on the binder, whose numbering starts at 1.
    /// </summary>
    private void ValidateTime(float time)
    {
        if (time >= StarOneCondition && !checks[0])
        {
            checks[0] = true;
            result = false;
            starCounterEventHandler.DeactivateStar(0);
            if (srb != null)
            {
                srb.SetstarStatusToFalse(1);
            }

        }

        if (time >= StarTwoCondition && !checks[1])
        {
            checks[1] = true;
            result = false;
            starCounterEventHandler.DeactivateStar(1);
            if (srb != null)
            {
                srb.SetstarStatusToFalse(2);
            }
        }

        if (time >= StarThreeCondition && !checks[2])
        {
            checks[2] = true;
            starCounterEventHandler.DeactivateStar(2);
            if (srb != null)
            {
                srb.SetstarStatusToFalse(3);
            }
            result = false;
        }
    }

    public override bool Validate()
    {
        ValidateTime(stamp);
        return base.Validate();
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "Hit the marked objects!";
    }

}
